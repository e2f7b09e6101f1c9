/*
 * Event assets that scripts share by reference: a listener subscribes to OnRaised, and Invoke
 * calls the subscribed handlers with the asset's payload, which is nothing, a bool or a
 * WarpLocation.
 */
using UnityEngine;

/// <summary>
/// Event assets: Invoke raises the event to every listener added to it.
/// </summary>
[CreateAssetMenu(menuName = "Events/Game Event")]
public class GameEvent : ScriptableObject
{
    public event System.Action OnRaised;

    public void Invoke()
    {
        // With no subscribers OnRaised is null, so ?. makes raising a no-op instead of throwing.
        OnRaised?.Invoke();
    }
}

[CreateAssetMenu(menuName = "Events/Bool Event")]
public class BoolEvent : ScriptableObject
{
    public event System.Action<bool> OnRaised;

    public void Invoke(bool value)
    {
        OnRaised?.Invoke(value);
    }
}

[CreateAssetMenu(menuName = "Events/Warp Event")]
public class WarpEvent : ScriptableObject
{
    public event System.Action<WarpLocation> OnRaised;

    public void Invoke(WarpLocation location)
    {
        OnRaised?.Invoke(location);
    }
}
