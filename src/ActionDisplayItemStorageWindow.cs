/*
 * Opens the item storage window for a given inventory. The window child named "Target" is pointed
 * at that inventory and the child named "Source" at the player's Inventory. The pause request is
 * then raised and the window is activated.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Actions/Display Item Storage Window") ]
public class ActionDisplayItemStorageWindow : ScriptableObject
{
    [SerializeField] ScriptableReference itemStorageWindow;
    [SerializeField] ScriptableReference player;
    [SerializeField] GameEvent requestPauze;
    public void Execute(Inventory targetInventory)
    {
        Transform t = itemStorageWindow.Reference?.transform;

        if (t != null)
        {
            for (int i = 0; i < t.childCount; i++)
            {
                if (t.GetChild(i).name == "Target")
                {
                    t.GetChild(i).GetComponent<InventoryListener>().Target = targetInventory;
                }
                if (t.GetChild(i).name == "Source")
                {
                    t.GetChild(i).GetComponent<InventoryListener>().Target = player?.Reference?.GetComponent<Inventory>();
                }
            }
        // The pause request comes before the window is shown, and both steps are skipped when the
        // window reference gives no transform.
        requestPauze?.Invoke();
        t.gameObject.SetActive(true);
        }
    }
}
