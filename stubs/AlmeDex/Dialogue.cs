// Stand-in for the AlmeDex dialogue library (not its code), written from the game's calls: a
// dialogue is a list of nodes; the manager shows one line at a time on its canvas, Space advances,
// and past the last node the canvas hides.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace AlmeDex
{
    [System.Serializable]
    public class DialogueNode
    {
        public string ID;
        public string text;
        /// <summary>The next node's ID; empty at the end.</summary>
        public string nextID;
        /// <summary>Raised through DialogueManager.DialogueEvent when this node shows; may be empty.</summary>
        public string eventName;
    }

    /// <summary>The nodes of one dialogue; the first node starts it.</summary>
    public class DialogueContainerSO : ScriptableObject
    {
        public List<DialogueNode> nodes = new List<DialogueNode>();
    }

    public class DialogueUIManager : MonoBehaviour
    {
        public GameObject dialogueCanvas;
        public TMPro.TMP_Text lineText;
    }

    public class DialogueManager : MonoBehaviour
    {
        public static DialogueManager Instance;
        public DialogueUIManager dialogueUIManager;
        public UnityEvent StartDialogueEvent = new UnityEvent();
        public UnityEvent EndDialogueEvent = new UnityEvent();
        /// <summary>Raised with a node's event name when that node shows.</summary>
        public UnityEvent<string> DialogueEvent = new UnityEvent<string>();

        DialogueContainerSO container;
        DialogueNode current;

        void Awake()
        {
            Instance = this;
        }

        public void StartDialogue(DialogueContainerSO dialogue)
        {
            if (dialogue.nodes.Count > 0) StartDialogue(dialogue, dialogue.nodes[0].ID);
        }

        /// <summary>An unknown node ID logs an error and starts nothing.</summary>
        public void StartDialogue(DialogueContainerSO dialogue, string nodeID)
        {
            DialogueNode node = dialogue.nodes.Find(n => n.ID == nodeID);
            if (node == null)
            {
                Debug.LogError("Dialogue node not found: " + nodeID);
                return;
            }
            container = dialogue;
            dialogueUIManager.dialogueCanvas.SetActive(true);
            StartDialogueEvent.Invoke();
            Show(node);
        }

        void Show(DialogueNode node)
        {
            current = node;
            dialogueUIManager.lineText.text = node.text;
            if (!string.IsNullOrEmpty(node.eventName)) DialogueEvent.Invoke(node.eventName);
        }

        void Update()
        {
            if (current == null || !Input.GetKeyDown(KeyCode.Space)) return;
            DialogueNode next = string.IsNullOrEmpty(current.nextID) ? null : container.nodes.Find(n => n.ID == current.nextID);
            if (next != null)
            {
                Show(next);
                return;
            }
            current = null;
            dialogueUIManager.dialogueCanvas.SetActive(false);
            EndDialogueEvent.Invoke();
        }
    }
}

namespace AlmeDex.Localization
{
    public class LocalizationManager : ScriptableObject
    {
        public SystemLanguage selectedLang;
        public string SelectedLang() => selectedLang.ToString();
    }
}
