/*
 * Pours a syrup into the TeaCup under its box collider while its SpriteToggle button is held. It
 * works like Pourer but with no fill checks: after a one-second delay it stamps the cup with
 * surupName and color. The effect plays whenever the button is pressed; a lidded or missing cup
 * simply gets no syrup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class surup : MonoBehaviour
{
    public string surupName;
    public Color color;
    public SpriteToggle mybutton;
    public TeaCup myCup;
    public ParticleSystem pouringEffect;
    public LayerMask cup;
    bool pourEf;
    void Start()
    {

    }

    void Update()
    {



        pouringEffect.emissionRate = pourEf ? 20 : 0;
        pouringEffect.startColor = color;

        Collider2D[] cups = Physics2D.OverlapBoxAll(transform.position + (Vector3)GetComponent<BoxCollider2D>().offset, GetComponent<BoxCollider2D>().size, 0f, cup);

        if (cups.Length != 0)
        {
            foreach (Collider2D cup in cups)
            {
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
                if (myCup != null && !myCup.closed)
                {
                    pourEf = true;
                    // One coroutine starts per pressed frame. Each only overwrites the name and
                    // colour, so repeats change nothing, but a different syrup poured later
                    // replaces the earlier one.
                    StartCoroutine(wait(myCup, 1f));
                }
                else
                {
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
        myCup.surupName = surupName;
        myCup.surupColor = color;

    }

}
