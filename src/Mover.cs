using UnityEngine;

/// <summary>
/// Base of the player's movement. Freezing disables the component, so Unity stops calling its
/// Update until it is unfrozen.
/// </summary>
public class Mover : MonoBehaviour
{
    public void FreezeMovement(bool freeze)
    {
        enabled = !freeze;
    }
}
