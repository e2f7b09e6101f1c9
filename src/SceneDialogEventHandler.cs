/*
 * Reacts to named events from the dialogue system's DialogueEvent. "OpenDoor" activates the door
 * object, "ActivateQuestNPC" fires the Talk trigger on the NPC animator, and any other name logs a
 * warning. It subscribes once DialogueManager.Instance exists. OnDisable unsubscribes and clears
 * the flag, so enabling the component again subscribes anew.
 */
using UnityEngine;
using AlmeDex;

public class SceneDialogEventHandler : MonoBehaviour
{
    [SerializeField] private GameObject doorObject;     
    [SerializeField] private Animator npcAnimator;     
    private bool isSubscribed = false;

    void Update()
    {
        // Retried every frame until the DialogueManager exists, as NPCAlmeDexBridge does.
        if (!isSubscribed && DialogueManager.Instance != null)
        {
            DialogueManager.Instance.DialogueEvent.AddListener(HandleDialogueEvent);
            isSubscribed = true;
        }
    }

    void OnDisable()
    {
        if (isSubscribed && DialogueManager.Instance != null)
        {
            DialogueManager.Instance.DialogueEvent.RemoveListener(HandleDialogueEvent);
        }
        isSubscribed = false;
    }

    private void HandleDialogueEvent(string eventName)
    {
        // Names match exactly and case-sensitively, so "opendoor" falls through to the warning.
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
            // Opening the door means setting its object active, so a door that is already active
            // shows no change.
            doorObject.SetActive(true);
            Debug.Log("Дверь открыта через диалог!");
        }
    }

    private void ActivateNPC()
    {
        if (npcAnimator != null)
        {
            // Only fires the "Talk" trigger, and skips quietly when no animator is set.
            npcAnimator.SetTrigger("Talk"); 
        }
    }
}
