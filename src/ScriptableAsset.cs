using UnityEngine;

/// <summary>
/// Base class of the game's reusable assets.
/// </summary>
public class ScriptableAsset : ScriptableObject
{
}
