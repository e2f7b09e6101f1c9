using UnityEngine;

/// <summary>
/// An asset that points at a scene object, so assets can reach it.
/// </summary>
[CreateAssetMenu(menuName = "References/Scriptable Reference")]
public class ScriptableReference : ScriptableObject
{
    public GameObject Reference;
}
