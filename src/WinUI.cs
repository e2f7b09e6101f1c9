using UnityEngine;
using UnityEngine.SceneManagement;

public class WinUI : MonoBehaviour
{
    /// <summary>
    /// Holds the most recently awoken WinUI.
    /// </summary>
    public static WinUI m_Current;
    public GameObject continueText;
    [SerializeField] ItemData itemToGive;

     void Awake () {
        m_Current = this;
        // continueText must be assigned, since Awake uses it without a null check.
        continueText.SetActive(false);
     }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Restart() {
        continueText.SetActive(true);
    }

    /// <summary>
    /// Gold is added before the overlay scene unloads. Nothing is added when no tagged player or
    /// Inventory is found.
    /// </summary>
    public void Continue() {
        GameObject playerObj = GameObject.FindWithTag("Player");
        
        if (playerObj != null)
        {
            Inventory playerInventory = playerObj.GetComponent<Inventory>();
            
            if (playerInventory != null)
            {
                int amountToAdd = 20; // 💰 сколько золота даём
                
                // Передаём данные через правило
                playerInventory.AddItem(itemToGive, amountToAdd);
            }
        }
        
        // Окно выиграшка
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
