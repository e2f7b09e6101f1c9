using UnityEngine;

/// <summary>
/// Shows the inventory it is pointed at.
/// </summary>
public class InventoryListener : MonoBehaviour
{
    public Inventory Target;
}
