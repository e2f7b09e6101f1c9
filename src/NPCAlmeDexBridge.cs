using UnityEngine;
using AlmeDex;

// Этот скрипт заставляет стоять на месте и отвечать на обращения.
[RequireComponent(typeof(NPCWaypointPatrol))]
public class NPCAlmeDexBridge : MonoBehaviour
{
    [Header("Настройки дистанции")]
    [Tooltip("Радиус, в котором NPC поймет, что говорят именно с ним")]
    public float interactionRadius = 2.5f;

    /// <summary>
    /// Filled in Start; stays null when no object tagged Player exists, and then this NPC never
    /// stops for a dialogue.
    /// </summary>
    private NPCWaypointPatrol patrolScript;
    private bool isThisNPCInteracting = false;
    private bool isSubscribed = false;
    private Transform playerTransform;

    void Start()
    {
        // Because the DialogueManager instance may not exist yet when this Start runs, subscribing
        // is retried every frame in Update until it succeeds.
        patrolScript = GetComponent<NPCWaypointPatrol>();
        
        // Ищем игрока по тегу для проверки дистанции
        GameObject player = GameObject.FindWithTag("Player");
        if (player != null)
        {
            playerTransform = player.transform;
        }
    }

    void Update()
    {
        if (!isSubscribed)
            TrySubscribeToDialogueManager();

        // Резервная проверка: если диалог закрыли, а событие не сработало
        if (isThisNPCInteracting && DialogueManager.Instance != null && 
            DialogueManager.Instance.dialogueUIManager != null)
        {
            GameObject canvas = DialogueManager.Instance.dialogueUIManager.dialogueCanvas;
            if (canvas != null && !canvas.activeInHierarchy)
            {
                HandleDialogueEnd();
            }
        }
    }

    void TrySubscribeToDialogueManager()
    {
        if (DialogueManager.Instance != null)
        {
            DialogueManager.Instance.StartDialogueEvent.AddListener(HandleDialogueStart);
            DialogueManager.Instance.EndDialogueEvent.AddListener(HandleDialogueEnd);
            isSubscribed = true;
        }
    }

    void OnDisable()
    {
        if (isSubscribed && DialogueManager.Instance != null)
        {
            DialogueManager.Instance.StartDialogueEvent.RemoveListener(HandleDialogueStart);
            DialogueManager.Instance.EndDialogueEvent.RemoveListener(HandleDialogueEnd);
        }
        isSubscribed = false;
    }

    /// <summary>
    /// Every subscribed NPC gets the start event for any dialogue, so only NPCs within
    /// interactionRadius of the player stop. If several stand that close, all of them stop.
    /// </summary>
    private void HandleDialogueStart()
    {
        // КРИТИЧЕСКАЯ ПРОВЕРКА: Юнити спрашивает "Есть ли я в радиусе?"
        if (IsPlayerClose())
        {
            isThisNPCInteracting = true;
            patrolScript.StartDialogue();
        }
    }

    private void HandleDialogueEnd()
    {
        // The guard makes EndDialogue run once, even when both the event and the canvas fallback
        // fire.
        if (isThisNPCInteracting)
        {
            isThisNPCInteracting = false;
            patrolScript.EndDialogue();
        }
    }

    // Метод проверки расстояния между этим NPC и игроком
    private bool IsPlayerClose()
    {
        if (playerTransform == null) return false;

        // Считаем дистанцию (2D)
        float distance = Vector2.Distance(transform.position, playerTransform.position);
        
        // Если игрок находится дальше, чем interactionRadius — возвращаем false (NPC проигнорирует чужой диалог)
        return distance <= interactionRadius;
    }
}
