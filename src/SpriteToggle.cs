/*
 * Shows OnSprite while active is true and the renderer's starting sprite otherwise. Without an
 * assigned OnSprite, it uses index 3 of the Bubble machine sprite sheet.
 */
using UnityEngine;

public class SpriteToggle : MonoBehaviour
{
    public Sprite OnSprite;
    Sprite off;

    public bool active;

    SpriteRenderer sr;
    public void Start()
    {
        if (OnSprite == null)
        {
            OnSprite = Resources.LoadAll<Sprite>("Bubble machine")[3];
        }

        sr = GetComponent<SpriteRenderer>();

        if (sr != null)
        {
            off = sr.sprite;
        }

    }

    public void Update()
    {
        if (sr != null)
        {
            sr.sprite = active ? OnSprite : off;
        }



    }
}
