/*
 * Drives the on-screen hand that replaces the system cursor. The hand eases toward the mouse world
 * point and flips and tilts by the horizontal gap. While stun is set (newDia sets it during
 * dialogue), it parks near (12, 8) and keeps the camera's posX at 0. Under the hand, only the
 * first collider in objectMask counts: a click either grabs an objCode, which stays held until
 * release, or presses a SpriteToggle, which stays active until release or until that collider
 * stops being a toggle.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class mouseCont : MonoBehaviour
{
    public int can = 3;
    SpriteRenderer sr;
    public LayerMask objectMask;
    public bool holded;
    objCode holdedObject;
    CameraFollow myCam;
    SpriteToggle holdedButton;
    public bool stun;
    Vector3 defPos;
    void Start()
    {
        myCam = Camera.main.GetComponent<CameraFollow>();
        sr = transform.Find("sprite").GetComponent<SpriteRenderer>();
        Cursor.visible = false;
    }

    void Update()
    {

        // The +10 on z moves the converted point 10 units forward from the camera's depth.
        defPos = Camera.main.ScreenToWorldPoint(Input.mousePosition) + new Vector3(0, 0, 10);
        if (!stun)
        {

            transform.position = Vector3.Lerp(transform.position, defPos, Time.deltaTime * 5);

            // Facing flips only when the hand lags more than 1 unit, so small gaps don't flip it
            // back and forth.
            if (Vector3.Distance(transform.position, defPos) > 1f)
            {
                transform.localScale = new Vector3(transform.position.x > defPos.x ? -1 : 1, 1, 1);
            }
            // Tilt is −10 degrees per unit of gap: with the mouse 2 units to the right, the hand
            // rolls −20 degrees.
            transform.rotation = Quaternion.Euler(0, 0, (defPos.x - transform.position.x) * -10);
        }
        else
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
            transform.position = Vector3.Lerp(transform.position, new Vector3(12, 8, 0), Time.deltaTime * 10);
            transform.localScale = new Vector3(-1, 1, 1);
            myCam.posX = 0;

        }
        Collider2D[] colls = Physics2D.OverlapCircleAll(transform.position, .3f, objectMask);
        // Nothing new is picked up while an object is held.
        if (colls.Length != 0 && !holded)
        {

            if (colls[0].gameObject.TryGetComponent<objCode>(out var hoveredObject))
            {
                if (Input.GetMouseButtonDown(0))
                {
                    holded = true;
                    holdedObject = hoveredObject;
                }
            }
            if (colls[0].gameObject.TryGetComponent<SpriteToggle>(out var hoveredButton))
            {
                if (Input.GetMouseButtonDown(0))
                {
                    holdedButton = hoveredButton;
                }


            }
            else
            {
                if (holdedButton != null)
                {
                    holdedButton.active = false;
                    holdedButton = null;
                }
            }

        }
        else
        {
            if (holdedButton != null)
            {
                holdedButton.active = false;
                holdedButton = null;
            }

        }


        if (holdedObject != null)
        {
            // The flag is set again every frame, and objCode reads it in FixedUpdate to switch its
            // physics.
            holdedObject.holded = true;

            if (Input.GetMouseButtonUp(0))
            {
                holded = false;
                holdedObject.holded = false;
                holdedObject = null;
            }
        }
        else
        {
            // A held object destroyed by a Destroy trigger compares null; the hand is free again.
            holded = false;
        }

        if (holdedButton != null)
        {
            holdedButton.active = true;
            if (Input.GetMouseButtonUp(0))
            {
                holdedButton.active = false;
                holdedButton = null;
            }

        }


        // Tints the hand red while the left button is down and green otherwise.
        if (Input.GetMouseButton(0)) { sr.color = Color.red; } else { sr.color = Color.green; }
    }
}
