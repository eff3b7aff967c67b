/*
 * Pours one named tea into the TeaCup under its box collider while its SpriteToggle button is
 * held. Each frame it finds the first TeaCup in the box, decides whether pouring is allowed, and
 * drives the particles and sound from pourEf. A coroutine does the actual filling after a delay:
 * it stamps the cup with this pourer's fillName and color and raises fill. A cup is accepted only
 * while below full, holding no tea or the same tea, and not closed by a lid.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pourer : MonoBehaviour
{
    public Color color;
    public string fillName;
    public SpriteToggle mybutton;
    public TeaCup myCup;
    public ParticleSystem pouringEffect;
    public LayerMask cup;
    public AudioSource sound;
    bool pourEf;
    void Start()
    {

    }

    void Update()
    {
        sound.enabled = pourEf;



        // 20 particles per second while pouring, none otherwise.
        pouringEffect.emissionRate = pourEf ? 20 : 0;

        pouringEffect.startColor = color;

        Collider2D[] cups = Physics2D.OverlapBoxAll(transform.position + (Vector3)GetComponent<BoxCollider2D>().offset, GetComponent<BoxCollider2D>().size, 0f, cup);
        if (cups.Length != 0)
        {
            foreach (Collider2D cup in cups)
            {
                // TryGetComponent assigns myCup itself. If no collider in the box has a TeaCup,
                // the last failed try leaves myCup null.
                if (cup.TryGetComponent<TeaCup>(out myCup))
                {
                    myCup = cup.GetComponent<TeaCup>();
                    break;
                }
            }
        }
        else
        {
            myCup = null;
        }

        if (mybutton != null)
        {
            if (mybutton.active)
            {
                if (myCup != null)
                {
                    if (myCup.fill < 1)
                    {
                        if (myCup.fillName == fillName || myCup.fillName == "")
                        {
                            if (!myCup.closed)
                            {
                                pourEf = true;
                                // A new coroutine starts on every frame the button stays pressed,
                                // and each adds its own delayed step. Steps started in the last
                                // 0.8 seconds still land after release.
                                StartCoroutine(wait(myCup, .8f));
                            }
                            else
                            {
                                pourEf = false;
                            }

                        }
                        else
                        {
                            pourEf = false;
                        }
                    }
                    else
                    {
                        // A full cup is set back to exactly 1 while the button is pressed.
                        myCup.fill = 1f;
                        pourEf = false;
                    }

                }
                else
                {
                    // With no cup underneath, the pour effect still plays and nothing is filled.
                    pourEf = true;
                }
            }
            else
            {
                pourEf = false;
            }



        }
    }


    IEnumerator wait(TeaCup myCup, float sec)
    {
        yield return new WaitForSeconds(sec);
        myCup.fillName = fillName;
        myCup.fillColor = color;
        // Each step adds a third of the current frame's deltaTime. At a steady frame rate a held
        // button fills an empty cup in about 3 seconds, after the 0.8 second delay.
        myCup.fill += Time.deltaTime / 3;
    }
}
