/*
 * Moves the object each frame to the mouse's world position under the main camera, keeping its own
 * z.
 */
using UnityEngine;

public class DemoFollowMouse : MonoBehaviour
{
    void Update()
    {
        var position = (Vector3)GetMousePosition();

        position.z = transform.position.z;

        transform.position = position;
    }

    public static Vector2 GetMousePosition()
    {
        // With no main camera, the object snaps to the world origin.
        if (Camera.main == null)
        {
            return Vector2.zero;
        }

        return Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }
}
