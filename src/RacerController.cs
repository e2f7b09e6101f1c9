/*
 * Player racer that publishes itself as the static instance. Its Updates method is called by the
 * camera follower and accelerates, steers and moves the car along its local up axis.
 */
using UnityEngine;

public class RacerController : MonoBehaviour
{
    public static RacerController instance;

    public AudioSource audioSource;

    public float speed;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
    }

    public void Updates()
    {
        if (Input.GetKey(KeyCode.W) || Input.GetMouseButton(0))
        {
            // Each call keeps 98% of the speed and adds 2 (or 3 with Space), so holding the key
            // approaches 100 (or 150). From 0, the first calls give 2, then 3.96.
            speed = speed * 0.98f + 2;
        }
        else
        if (Input.GetKey(KeyCode.Space))
        {
            speed = speed * 0.98f + 3;
        }
        else
        {
            speed *= 0.98f;
        }

        if (Input.GetKey(KeyCode.D))
        {
            transform.Rotate(0, 0, -Time.deltaTime * 45);
        }

        if (Input.GetKey(KeyCode.A))
        {
            transform.Rotate(0, 0, Time.deltaTime * 45);
        }

        // Engine pitch rises with speed: 0.5 at rest and about 1.93 at 100.
        audioSource.pitch = 0.5f + speed / 70;

        transform.Translate(0.0f, Time.deltaTime * speed, 0.0f);
    }
}
