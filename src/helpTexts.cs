/*
 * Shows a hint while anything on the player layer is within 1 unit of a listed position. Entries
 * are checked in list order and the first hit wins. With no hit, the text is cleared.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class helpTexts : MonoBehaviour
{
    public List<helpText> texts = new List<helpText>();

    public TMP_Text text;
    public LayerMask playerLayer;

    void Update()
    {
        bool exist = false;
        foreach (helpText i in texts)
        {

            if (control(i.pos.position))
            {
                exist = true;

                text.text = i.text;

                return;
            }

        }
        if (!exist)
        {
            text.text = "";
        }



    }
    bool control(Vector3 pos)
    {
        return Physics2D.OverlapCircleAll(pos, 1f, playerLayer).Length != 0;
    }
}

[System.Serializable]
public class helpText
{
    public string text;
    public Transform pos;
}
