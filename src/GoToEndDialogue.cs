/*
 * Waits for the dialogue manager to exist, then reacts to a dialogue ending near the player. It
 * either loads a scene additively on top of the current one or reveals a hidden health pickup.
 * Subscription is retried every frame until DialogueManager.Instance appears. Loading disables the
 * assigned camera and audio listener and freezes the player's Mover; UnloadOverlayScene undoes
 * these once the asynchronous unload finishes. The isLoaded flag keeps loads and unloads paired. A
 * coroutine can also unload and reload any loaded scene by build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using AlmeDex;
using AlmeDex.GlobalValue;
using UnityEngine.SocialPlatforms.Impl;
using System.Collections;

public class GoToEndDialogue : MonoBehaviour
{
    [Header("Настройки сцены")]
    [SerializeField] private int sceneToLoad;
    [SerializeField] private Camera mainCamera;
    [SerializeField] private AudioListener audioListener;

    /// <summary>
    /// Set once the end-of-dialogue listener is attached, so Update stops retrying.
    /// </summary>
    private bool isSubscribed = false;
    /// <summary>
    /// True from an overlay load until its unload completes; it stops both methods from repeating.
    /// </summary>
    private bool isLoaded = false;

    private Transform playerTransform;
    /// <summary>
    /// Optional sibling component; if present, HandleDialogueEnd takes the branches that check
    /// Biggest(5).
    /// </summary>
    private GlobalVChange globalV;

    void Start()
    {
        // The player is looked up once here, and HandleDialogueEnd uses this cached transform.
        GameObject player = GameObject.FindWithTag("Player");
        if (player != null)
        {
            playerTransform = player.transform;
        }
        globalV = GetComponent<GlobalVChange>();
    }
    void Update()
    {
        if (!isSubscribed)
        {
            TrySubscribeToDialogueManager();
        }
    }
    private void TrySubscribeToDialogueManager()
    {
        if (DialogueManager.Instance != null)
        {
            DialogueManager.Instance.EndDialogueEvent.AddListener(HandleDialogueEnd);
            isSubscribed = true;
        }
    }

    private void HandleDialogueEnd()
    {
        // The listener runs for every dialogue end the manager raises, with no filter, so only the
        // distance test ties it to this object: the player must be within 1.3 units.
        if (Vector2.Distance(transform.position, playerTransform.position) <= 1.3f)
        {
            // Without a GlobalVChange component, any positive scene index loads the overlay, and
            // index 0 does nothing.
            if (globalV == null)
            {
                if (sceneToLoad > 0)
                {
                    LoadOverlayScene();
                    return;
                }
            }
            else if (globalV.Biggest(5)) {
                if (sceneToLoad == 0)
                {
                    // Passing true to FindObjectsOfType includes inactive objects, so the object
                    // can be found while it is still disabled.
                    GameObject collection = System.Array.Find(FindObjectsOfType<Transform>(true), t => t.name == "CollectionHealth")?.gameObject;
                    if (collection != null)
                    {
                        collection.SetActive(true);
                        return;
                    }
                }
            } 
            else if (sceneToLoad > 0)
            {
                LoadOverlayScene();
                return;
            }
        }
        else
        {
            Debug.Log($"Not transaction to Scene {sceneToLoad}");
        }
    }

    public void LoadOverlayScene()
    {
        // Calls made while the overlay is already loaded are ignored.
        if (isLoaded) return;
        
        // The camera and listener are switched back on only in the completion callback of
        // UnloadOverlayScene.
        if (audioListener != null) audioListener.gameObject.SetActive(false);
        if (mainCamera != null) mainCamera.gameObject.SetActive(false);

        GameObject player = GameObject.FindWithTag("Player");
        if (player != null)
        {
            Mover moverScript = player.GetComponent<Mover>();
            if (moverScript != null)
            {
                // The player's movement stays frozen until the overlay's unload completes.
                moverScript.FreezeMovement(true); 
            }
        }

        // Subscribing after LoadScene still catches the event, because a non-async load completes
        // on the next frame.
        SceneManager.LoadScene(sceneToLoad, LoadSceneMode.Additive); 
        isLoaded = true;

        SceneManager.sceneLoaded += OnSceneLoaded; 
    }

    // Вспомогательный метод для установки активной сцены после загрузки
    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Scenes other than the overlay are ignored. The handler removes itself only when the
        // overlay arrives, and then makes it the active scene, so newly created objects go into
        // it.
        if (scene.buildIndex == sceneToLoad)
        {
            SceneManager.SetActiveScene(scene);
            SceneManager.sceneLoaded -= OnSceneLoaded; // Отписаться от события
        }
    }
    public void UnloadOverlayScene()
    {
        if (!isLoaded) return;
        
        // The scene is unloaded by the name found from its build index. The restore steps run in
        // the completion callback, so the camera and movement come back only after the overlay is
        // gone.
        SceneManager.UnloadSceneAsync(SceneManager.GetSceneByBuildIndex(sceneToLoad).name)
            .completed += (op) =>
            {
                GameObject player = GameObject.FindWithTag("Player");
                if (player != null)
                {
                    Mover moverScript = player.GetComponent<Mover>();
                    if (moverScript != null)
                    {
                        moverScript.FreezeMovement(false); 
                    }
                }
                if (mainCamera != null) mainCamera.gameObject.SetActive(true);
                if (audioListener != null) audioListener.gameObject.SetActive(true);

                // Cleared last, so a new load is refused until the whole restore has run.
                isLoaded = false;
            };
    }

    public void RestartSpecificScene(int sceneIndex)
    {
        Scene specificScene = SceneManager.GetSceneByBuildIndex(sceneIndex);

        // Only a scene that is currently loaded can be restarted; otherwise just a warning is
        // logged.
        if (specificScene.IsValid() && specificScene.isLoaded)
        {
            string sceneName = specificScene.name;
            
            StartCoroutine(RestartSceneRoutine(sceneName));
        }
        else
        {
            Debug.LogWarning("Сцена с именем не найдена или не загружена!");
        }
    }
    
    /// <summary>
    /// Unloads the scene, reloads it additively by name and makes the new copy active. Each wait
    /// yields one frame at a time until its operation reports done.
    /// </summary>
    private IEnumerator RestartSceneRoutine(string sceneName)
    {
        AsyncOperation unloadOperation = SceneManager.UnloadSceneAsync(sceneName);
        
        while (!unloadOperation.isDone)
        {
            yield return null;
        }
        
        AsyncOperation loadOperation = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
        
        while (!loadOperation.isDone)
        {
            yield return null;
        }
        
        Scene restartedScene = SceneManager.GetSceneByName(sceneName);
        if (restartedScene.IsValid())
        {
            SceneManager.SetActiveScene(restartedScene);
        }
        
        Debug.Log($"Сцена {sceneName} успешно перезапущена!");
    }
}
