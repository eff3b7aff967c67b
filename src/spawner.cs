/*
 * While its button is active, spawns a copy of pref at its own position every timeDist seconds,
 * named with type and tinted with color; TeaCup counts bubbles by that name. Each spawn plays the
 * sound and raises its pitch by 0.2 while below 3. With the button off, the pitch sinks back
 * toward 0.5.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class spawner : MonoBehaviour
{
    public SpriteToggle button;
    private AudioSource sound;
    public string type = "White";
    public Color color = Color.white;
    public GameObject pref;
    public float timeDist;
    float sn;

    // Start is called before the first frame update
    public void Start()
    {
        sound = GetComponent<AudioSource>();
        // sn starts at timeDist, so the first frame with the button on spawns straight away.
        sn = timeDist;
    }
    void Update()
    {
        sn += Time.deltaTime;



        if (button != null && button.active)
        {
            if (sn > timeDist)
            {
                create();
                sn = 0;
            }
        }
        else
        {
            if (sound != null)
            {
                if (sound.pitch > 0.5f)
                {
                    sound.pitch -= Time.deltaTime * 2;
                }

            }
        }
    }

    void create()
    {
        if (sound != null)
        {
            sound.Play();
            if (sound.pitch < 3)
            {
                sound.pitch += 0.2f;
            }

        }

        GameObject a = Instantiate(pref);

        a.transform.position = transform.position;
        a.name = type;
        a.GetComponent<SpriteRenderer>().color = color;
    }
}
