/*
 * Each frame it looks for an object on npcLayer within InteractionRange, shows a prompt with that
 * object's DemoInteraction text, and on E starts the dialogue held by the same object's
 * BaseContainerDialog. canMove acts as the lock: pressing E clears it, which hides the prompt
 * while the dialogue runs, and it is set back only when nothing is in range. Update also shows the
 * language reported by the LocalizationManager asset and switches it with U and P.
 */
using UnityEngine;
using AlmeDex;
using AlmeDex.Localization;

namespace AlmeDex.Demo {
    public class DialogPlayer2D : MonoBehaviour {
        [Header("Camera")]
        public Camera playerCamera;
        public float lookSpeed = 2.0f;
        public float lookXLimit = 45.0f;

        [Header("Localization")]
        public TMPro.TMP_Text Lanuage;

        [Header("Interaction (2D Mode)")]
        public float InteractionRange = 0.2f; // Радиус обнаружения
        public LayerMask npcLayer; // Слой, на котором находятся объекты
        public bool canMove = true;

        [Header("Inreraction UI")]
        public GameObject InteractionUI;
        public TMPro.TMP_Text InteractionText;
        public bool Interactable;

        void Start()
        {
            Interactable = true;
            canMove = true;
        }

        /// <summary>
        /// Lets other code turn prompting off; Check2DInteraction ignores nearby objects while this
        /// is false.
        /// </summary>
        public void SetupInteractable(bool mode) {
            Interactable = mode;
        }

        void Update()
        {
            Check2DInteraction();
            

            // Loaded again each frame from the Resources asset named Languages, and the U and P
            // keys write selectedLang on that same asset.
            LocalizationManager LM = Resources.Load("Languages") as LocalizationManager;
            Lanuage.text = $"{LM.SelectedLang()}";
            if (Input.GetKeyDown(KeyCode.U)) {
				LM.selectedLang = SystemLanguage.Russian;
			}
			if (Input.GetKeyDown(KeyCode.P)) {
				LM.selectedLang = SystemLanguage.English;
			}
        }

        public void Check2DInteraction()
        {
            // Returns a single collider even when several overlap the circle, so only one object
            // is handled per frame.
            Collider2D hitCollider = Physics2D.OverlapCircle(transform.position, InteractionRange, npcLayer);
    
            if (hitCollider != null)
            {
                DemoInteraction npc = hitCollider.GetComponent<DemoInteraction>();

                // After E sets canMove to false, this test fails on the next frame and the else
                // branch below hides the prompt.
                if (npc != null && Interactable && canMove) {
                    UnityEngine.Debug.Log("Игра началась!");
                    if (InteractionUI != null) {
                        InteractionUI.SetActive(true);
                    }
                    if (InteractionText != null) {
                        InteractionText.text = npc.InteractionText;
                    }
                    if (Input.GetKeyDown(KeyCode.E)) {
                        Debug.Log("Вошли в коллайдер!");
                        canMove = false;
                        if (npc != null) {
                            // Dialogue data is read from the same object as the DemoInteraction,
                            // so both components must sit on it.
                            BaseContainerDialog container = hitCollider.GetComponent<BaseContainerDialog>();
                            if (container != null) {
                                Debug.Log("Dialog start!");
                                if (container.manager != null) {
                                    container.manager.StartDialogue(container.containerSO);
                                }
                                Debug.Log("Dialog start 1!");
                                return;
                            }
                        }
                    }
                } else if (InteractionUI != null) {
                    InteractionUI.SetActive(false);
                }
            }
            else if (InteractionUI != null)
            {
                InteractionUI.SetActive(false);
                // Movement is unlocked only here, so it stays locked until no collider on npcLayer
                // is in range, and only when InteractionUI is assigned.
                canMove = true;
            }
        }

        void OnDrawGizmos()
        {
            // Визуализация радиуса в редакторе
            Gizmos.color = Color.green;
            // Uses the same centre and radius as the OverlapCircle call, so the outline matches
            // what Check2DInteraction detects.
            Gizmos.DrawWireSphere(transform.position, InteractionRange);
        }
    }
}
