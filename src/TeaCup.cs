/*
 * Tracks a cup's contents and draws them. Each frame it sizes the fill sprite and moves the wave
 * child from fill, scales the wave by the cup's smoothed speed, and shows the lid child when
 * closed. It also rebuilds myBubbles from the bubble colliders in its box and reparents those
 * bubbles to the cup. Pourer and surup write the contents fields, and Customer reads them to grade
 * an order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class TeaCup : MonoBehaviour
{
    public LayerMask bubble;
    public List<bubbles> myBubbles = new List<bubbles>();
    public bool closed;

    GameObject close;
    Transform lidPos;
    [Range(0, 1f)]
    public float fill;

    public Rigidbody2D rb;
    public float waveSpeed;
    public Color fillColor = Color.white;
    public Color surupColor = Color.white;

    SpriteRenderer fillSr;
    public string fillName;
    public string surupName;
    public Transform wave;
    SpriteRenderer surup;
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        // transform.Find runs by child name. surup, closed and fill must exist, or Start throws on
        // them.
        lidPos = transform.Find("lidPos");
        surup = transform.Find("surup").GetComponent<SpriteRenderer>();
        wave = transform.Find("wave");
        close = transform.Find("closed").gameObject;
        fillSr = transform.Find("fill").GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        // Fill 0–1 maps to a sprite height of 0–3 units. The wave sits at fill × 3 − 1.725, so
        // fill 0.5 puts it at −0.225.
        fillSr.size = new Vector2(2.87f, fill * 3);
        wave.localPosition = new Vector3(0, fill * 3 - 1.725f, 0);
        wave.localScale = new Vector3(1f, waveSpeed, 1);

        // waveSpeed eases toward a tenth of the rigidbody speed; a cup moving at 5 units/s drifts
        // toward 0.5. The wave scale above uses last frame's value.
        waveSpeed = Mathf.Lerp(waveSpeed, rb.velocity.magnitude / 10, Time.deltaTime * 10);

        close.SetActive(closed);

        // The list is rebuilt every frame, so a bubble counts only while its collider overlaps the
        // box.
        myBubbles.Clear();
        fillSr.color = fillColor;

        Collider2D[] bubbles = Physics2D.OverlapBoxAll(transform.position + (Vector3)GetComponent<BoxCollider2D>().offset, GetComponent<BoxCollider2D>().size, 0f, bubble);
        if (bubbles.Length != 0)
        {
            foreach (Collider2D bubble in bubbles)
            {
                bubble.gameObject.transform.parent = transform;
                // Bubbles are grouped by GameObject name, which spawner sets to its type string. A
                // repeated name raises that entry's count.
                AddBubble(bubble.gameObject.name);
            }
        }
        // The syrup sprite is switched on once surupName is non-empty and then tinted each frame.
        if (surupName != "")
        {
            surup.gameObject.SetActive(true);
            surup.color = surupColor;
        }
    }


    void AddBubble(string type)
    {
        for (int i = 0; i < myBubbles.Count; i++)
        {
            if (myBubbles[i].type == type)
            {
                myBubbles[i].count++;
                return;
            }
        }

        myBubbles.Add(new bubbles(type));
    }
}

/// <summary>
/// A bubble type name with its count, which starts at 1 for the first matching collider.
/// </summary>
[Serializable]
public class bubbles
{
    public string type;
    public int count;
    public bubbles(string type)
    {
        this.type = type;
        count = 1;
    }
}
