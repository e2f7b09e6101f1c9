/*
 * Handles the two buttons of the lose screen. Both buttons first take 10 of the configured item
 * from the inventory on the object tagged Player. They then find GoToEndDialogue on the object
 * tagged GotoScene. Restart asks it to restart scene 7, and exit asks it to unload the overlay
 * scene. Each lookup that fails is skipped quietly.
 */
using UnityEngine;

public class LoseUI : MonoBehaviour
{
    [SerializeField] ItemData itemToGive;
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    void MinusGold() {
        GameObject playerObj = GameObject.FindWithTag("Player");
        if (playerObj != null)
        {
            Inventory playerInventory = playerObj.GetComponent<Inventory>();
            int idx;
            if (playerInventory != null)
            {
                int amountToMinus = 10; // 💰 сколько золота забираем
                // The slot index output is not used here, and a null result leaves the inventory
                // as it was.
                InventoryItem inventoryItem = playerInventory.GetItem(itemToGive, out idx);
                if (inventoryItem != null)
                {
                    // The amount goes down by 10 through the Amount setter of the found stack.
                    inventoryItem.Amount -= amountToMinus;
                };
            }
        }
    }
    public void BtnRestart() {
            // The gold is taken before the restart is requested, so even a restart costs 10.
            MinusGold();
            // Окно выиграшка
            GameObject winObj = GameObject.FindWithTag("GotoScene");
            if (winObj != null)
            {
                GoToEndDialogue win = winObj.GetComponent<GoToEndDialogue>();
                if (win != null)
                {
                    // Вызываем метод: перезапустить сцену с номером 7
                    win.RestartSpecificScene(7); 
                }
            }
    }

    public void BtnExit() {
         // Exiting costs the same 10 as restarting.
         MinusGold();
         GameObject winObj = GameObject.FindWithTag("GotoScene");
            if (winObj != null)
            {
                GoToEndDialogue win = winObj.GetComponent<GoToEndDialogue>();
                if (win != null)
                {
                    // Подтвердить и выгрузить сцену-оверлей
                    win.UnloadOverlayScene();
                }
            }
    }
}
