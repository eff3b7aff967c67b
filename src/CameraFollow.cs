/*
 * Pans the camera sideways toward the mouse transform. posX moves at speed per second while the
 * target is more than one orthographic size away, and it stops moving once it passes max or min.
 * The camera position then eases toward posX.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public float min;
    public float max;
    public float posX;
    public float speed;
    public Transform mouse;
    void Start()
    {

    }

    void Update()
    {



        if (mouse.position.x - posX > Camera.main.orthographicSize * 1 && posX < max) { posX += Time.deltaTime * speed; }
        if (mouse.position.x - posX < -Camera.main.orthographicSize * 1 && posX > min) { posX -= Time.deltaTime * speed; }

        // Lerping by 5 × deltaTime each frame closes about that share of the remaining gap, so the
        // camera trails posX smoothly instead of jumping.
        transform.position = Vector3.Lerp(transform.position, new Vector3(posX, transform.position.y, transform.position.z), Time.deltaTime * 5);
    }
}
