using UnityEngine;

/// <summary>
/// One stack in an inventory: the item and how many of it.
/// </summary>
[System.Serializable]
public class InventoryItem
{
    public ItemData Item;
    public int Amount;
}
