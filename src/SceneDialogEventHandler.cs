using UnityEngine;

public class SceneDialogEventHandler : MonoBehaviour
{
    [SerializeField] private GameObject doorObject;     
    [SerializeField] private Animator npcAnimator;     

    /// <summary>
    /// Event names are compared exactly, case included. Any other name only logs a warning.
    /// </summary>
    private void HandleDialogueEvent(string eventName)
    {
        switch (eventName)
        {
            case "OpenDoor":
                // Логика открытия двери
                OpenTheDoor();
                break;
                
            case "ActivateQuestNPC":
                // Логика активации NPC
                ActivateNPC();
                break;

            default:
                Debug.LogWarning("Получено неизвестное событие из диалога: " + eventName);
                break;
        }
    }

    private void OpenTheDoor()
    {
        if (doorObject != null)
        {
            doorObject.SetActive(true);
            Debug.Log("Дверь открыта через диалог!");
        }
    }

    private void ActivateNPC()
    {
        if (npcAnimator != null)
        {
            // The trigger name must match a parameter on npcAnimator.
            npcAnimator.SetTrigger("Talk"); 
        }
    }
}
