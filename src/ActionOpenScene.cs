/*
 * Replaces the active scene with the scene named by the argument: it unloads the current scene by
 * build index, loads the new one, then frees unused assets.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
[CreateAssetMenu(menuName = "Actions/Open New Scene") ]
public class ActionOpenScene : ScriptableObject
{
    [SerializeField] string sceneName;
    public void LoadScene(string sceneName)
    {
        SceneManager.UnloadSceneAsync(SceneManager.GetActiveScene().buildIndex);
        SceneManager.LoadScene(sceneName);
        Resources.UnloadUnusedAssets();
    }
}
