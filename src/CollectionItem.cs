/*
 * Trigger pickup for objects tagged Player. If the configured item is named Health, it heals the
 * player by 0.5. Otherwise it adds the configured amount of the item to the player's Inventory.
 */
using UnityEngine;

public class CollectionItem : MonoBehaviour
{
    [SerializeField] private ItemData itemToGive;
    [SerializeField] private int amountToGive = 5;

    public void AddItemsToPlayer(Inventory playerInventory)
    {
        if (playerInventory != null && itemToGive != null)
        {
            playerInventory.AddItem(itemToGive, amountToGive);
            Debug.Log($"Добавлено {amountToGive} шт. {itemToGive.ItemName}");
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            Inventory playerInventory = other.GetComponent<Inventory>();
            // A Health-named item never goes to the inventory: if the player has no Health
            // component, nothing happens, because the else branch is skipped.
            if (itemToGive != null && itemToGive.ItemName == "Health") 
            {
                Health health = other.GetComponent<Health>();
                if (health != null)
                {
                    health.Heal(0.5f);
                    return;
                }
            }
            else if (playerInventory != null)
            {
                AddItemsToPlayer(playerInventory);
            }
        }
    }
}
