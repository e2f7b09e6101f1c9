using UnityEngine;

/// <summary>
/// An item that inventories hold; items are told apart by asset, shown by ItemName.
/// </summary>
[CreateAssetMenu(menuName = "Items/Item Data")]
public class ItemData : ScriptableObject
{
    public string ItemName;
}
