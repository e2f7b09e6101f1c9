using System.Collections.Generic;
using UnityEngine;

public class Inventory : MonoBehaviour
{
    [SerializeField] private List<InventoryItem> items = new List<InventoryItem>();

    /// <summary>
    /// Adds to the item's stack, or starts a new stack when there is none.
    /// </summary>
    public void AddItem(ItemData item, int amount)
    {
        InventoryItem stack = GetItem(item, out int index);
        if (stack != null)
        {
            stack.Amount += amount;
        }
        else
        {
            items.Add(new InventoryItem { Item = item, Amount = amount });
        }
    }

    /// <summary>
    /// The item's stack and its index, or null and -1.
    /// </summary>
    public InventoryItem GetItem(ItemData item, out int index)
    {
        index = items.FindIndex(i => i.Item == item);
        return index >= 0 ? items[index] : null;
    }
}
