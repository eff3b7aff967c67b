/*
 * Types out the Customer's dialogs one character every waitSecond, with a talk sound, and stuns
 * the mouse hand while it runs. A click during typing shows the whole line at once; a click
 * afterwards moves to the next stage, and passing the last line calls finito. The first finish
 * calls Customer.finish, and also mainCode.next for customers without an order. A later finish
 * comes after Customer adds a verdict and restarts this component, and always calls mainCode.next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
public class newDia : MonoBehaviour
{
    private AudioSource sound;
    public TMP_Text text;
    mainCode mc;
    bool firstFin;
    public float waitSecond = .05f;
    int stage;
    Customer npc;

    bool typing;
    // Start is called before the first frame update
    public void Start()
    {
        npc = GetComponent<Customer>();
        sound = gameObject.AddComponent<AudioSource>();
        sound.clip = Resources.Load<AudioClip>("TalkSound");
        GameObject.Find("mouse").GetComponent<mouseCont>().stun = true;
        // Typing resumes at the current stage rather than 0, so a restart continues after the
        // lines already shown.
        StartCoroutine(write(npc.dialogs[stage]));
        mc = GameObject.Find("Main Code").GetComponent<mainCode>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (typing)
            {
                sound.Stop();

                // Stops the write coroutine, the only one this component starts.
                StopAllCoroutines();
                typing = false;
                text.text = npc.dialogs[stage];


            }
            else
            {
                stage++;
                if (stage == npc.dialogs.Count)
                {
                    finito();
                    // firstFin is set after finito, so the first call still sees it as false.
                    firstFin = true;
                }
                else
                {
                    StartCoroutine(write(npc.dialogs[stage]));
                }
            }


        }

    }
    void finito()
    {
        GameObject.Find("mouse").GetComponent<mouseCont>().stun = false;
        npc.canvas.SetActive(false);
        if (!firstFin)
        {
            npc.finish();

            if (!npc.setOrder)
            {
                mc.next();
            }
        }
        else
        {
            mc.next();
        }
        // Disabling stops Update, so clicks are ignored until Customer enables the component
        // again.
        this.enabled = false;
    }

    IEnumerator write(string metin)
    {


        sound.Play();

        typing = true;

        text.text = "";

        foreach (char i in metin)
        {
            text.text += i;
            yield return new WaitForSeconds(waitSecond);
        }

        typing = false;

        sound.Stop();
    }

}
