/*
 * Makes a physics object draggable. While holded is set by mouseCont, gravity is off, drag is 3,
 * and a force pulls it toward the hand whenever it is more than 0.5 units away. Touching a trigger
 * tagged Destroy removes it.
 */
using UnityEngine;

public class objCode : MonoBehaviour
{
    public bool holded;

    Rigidbody2D rb;
    Transform mouse;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        mouse = GameObject.Find("mouse").transform;
    }

    void FixedUpdate()
    {
        rb.gravityScale = holded ? 0 : 1;
        rb.drag = holded ? 3 : 0;

        if (holded && Vector2.Distance(mouse.position, transform.position) > .5f)
        {
            rb.AddForce((mouse.position - transform.position).normalized * 3000f * Time.deltaTime);

        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Destroy")
        {
            Destroy(gameObject);
        }
    }
}
