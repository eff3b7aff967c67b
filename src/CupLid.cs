/*
 * Snaps a released lid onto the nearest lid slot and marks the cup that owns that slot as closed.
 * While the lid is held or away from every slot, it gets back a mass of 1 and reopens the cup it
 * last sat on.
 */
using UnityEngine;

public class CupLid : MonoBehaviour
{
    objCode oc;
    public LayerMask lidPos;
    Rigidbody2D rb;
    TeaCup myCup;
    void Start()
    {
        oc = GetComponent<objCode>();
        rb = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        Collider2D[] colls = Physics2D.OverlapCircleAll(transform.position, 1.5f, lidPos);
        if (colls.Length != 0 && !oc.holded)
        {
            transform.position = colls[0].transform.position;
            rb.velocity = Vector2.zero;
            rb.mass = 0.01f;
            transform.parent = colls[0].transform.parent;
            // The slot's parent must carry a TeaCup. Otherwise GetComponent returns null and the
            // next line throws.
            myCup = colls[0].transform.parent.GetComponent<TeaCup>();
            myCup.closed = true;
        }
        else
        {
            rb.mass = 1f;
            if (myCup != null)
            {
                myCup.closed = false;
            }
        }
    }
}
