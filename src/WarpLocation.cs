/*
 * An asset pairing a scene name with a 2D position, exposed read-only.
 */
using UnityEngine;

[CreateAssetMenu]
public class WarpLocation : ScriptableAsset
{
    [SerializeField] private string scene;
    [SerializeField] private Vector2 position;

    public string Scene => scene;
    public Vector2 Position => position;
}
