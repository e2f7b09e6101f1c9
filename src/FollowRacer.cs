/*
 * Camera that drives the racer each frame by calling its Updates, then follows it, looking further
 * ahead and zooming out as speed grows.
 */
using UnityEngine;

public class FollowRacer : MonoBehaviour
{
    private Camera Camera;

    // Start is called before the first frame update
    void Start()
    {
        Camera = GetComponent<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        if (RacerController.instance == null)
        {
            return;
        }

        RacerController.instance.Updates();

        var position = transform.position;
        var racerPosition = RacerController.instance.transform.position;

        var speed = RacerController.instance.speed;
        // Speed is capped at 95, so the lead is at most 38 units and the orthographic size at most
        // 49. For example, speed 50 gives a lead of 20 and a size of 40.
        if (speed > 95) speed = 95;

        var update = speed / 2.5f;

        position.x = racerPosition.x;
        position.y = racerPosition.y + update;

        transform.position = position;

        Camera.orthographicSize = 30 + update / 2;
    }
}
