/*
 * Raises a warp request when an object tagged Player enters this object's 2D trigger, passing
 * along the target location. Location, target and spawn point are exposed for other code to read
 * or assign.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(BoxCollider2D))]
public class SceneWarper : MonoBehaviour
{
    [SerializeField] private WarpLocation location;
    [SerializeField] private WarpLocation target;
    [SerializeField] private WarpEvent warpRequest;
    [SerializeField] private GameObject spawnLocation;
    [SerializeField, HideInInspector] private BoxCollider2D boxCollider;
    [SerializeField, HideInInspector] private Rigidbody2D rigidBody;

    public Vector2 SpawnLocation => spawnLocation.transform.position;
    public WarpLocation Location { get => location; set => location = value; }
    public WarpLocation Target { get => target; set => target = value; }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // With no target set, the warper does nothing, so a trigger without a destination stays
        // inert.
        if (collision.CompareTag("Player") && target != null)
        {
            warpRequest.Invoke(target);
        }
    }

}
