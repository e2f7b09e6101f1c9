using UnityEngine;
using AlmeDex;

/// <summary>
/// Starts a dialogue when the player stands in this object's trigger and presses E; the prompt
/// shows only while the player is inside.
/// </summary>
public class BaseInteraction : MonoBehaviour
{
    [Tooltip("Показывать ли подсказку")]
    public GameObject interactionPromptUI;

    [Tooltip("Контейнер диалога (Scriptable Object ассета)")]
    public DialogueContainerSO dialogueContainer;

    [Tooltip("Тег объекта игрока")]
    public string playerTag = "Player";

    [Tooltip("Опционально: ID стартовой ноды, с которой начнется диалог")]
    public string startNodeID = "";

    private bool isPlayerInZone = false;
    
    /// <summary>
    /// Both checks return before the prompt is hidden, so the prompt stays visible when no dialogue
    /// can start.
    /// </summary>
    private void OnInteract()
    {
        // 1. Вызов в меню менеджера диалогов
        if (DialogueManager.Instance == null)
        {
            Debug.LogError("DialogueManager не найден на сцене! Проверьте, загружена ли сцена с менеджером.");
            return;
        }

        if (dialogueContainer == null)
        {
            Debug.LogError("На объекте " + gameObject.name + " не назначен DialogueContainerSO!");
            return;
        }

        // 2. Скрываем подсказку о взаимодействии на время диалога
        if (interactionPromptUI != null)
        {
            interactionPromptUI.SetActive(false);
        }

        // 3. Запускаем диалог (с проверкой на наличие конкретной ноды)
        if (string.IsNullOrEmpty(startNodeID))
        {
            // A null or empty ID starts from the container's default start. Otherwise the named
            // node is passed on.
            DialogueManager.Instance.StartDialogue(dialogueContainer);
        }
        else
        {
            DialogueManager.Instance.StartDialogue(dialogueContainer, startNodeID);
        }
    }

    void Start()
    {
        // Гарантируем, что у объекта есть триггер
        Collider2D col = GetComponent<Collider2D>();
        if (col != null)
        {
            // Forced to a trigger so OnTriggerEnter2D and OnTriggerExit2D fire. Without a
            // Collider2D on this object, the zone never activates.
            col.isTrigger = true;
        }

        // Скрываем подсказку в начале игры
        if (interactionPromptUI != null)
        {
            interactionPromptUI.SetActive(false);
        }
    }

    void Update()
    {
        // Кнопка "E"
        if (isPlayerInZone && Input.GetKeyDown(KeyCode.E))
        {
            OnInteract();
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Срабатывает, когда в триггер заходит игрок
        if (other.CompareTag(playerTag))
        {
            // A single bool tracks presence, so the first matching exit clears it even if another
            // Player-tagged collider is still inside.
            isPlayerInZone = true;

            // Показываем подсказку "Нажмите E"
            if (interactionPromptUI != null)
            {
                interactionPromptUI.SetActive(true);
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        // Срабатывает, когда игрок уходит из триггера
        if (other.CompareTag(playerTag))
        {
            isPlayerInZone = false;

            // Скрываем подсказку
            if (interactionPromptUI != null)
            {
                interactionPromptUI.SetActive(false);
            }
        }
    }
}
