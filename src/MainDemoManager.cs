/*
 * Demo menu that persists across scene loads. On start it opens build scene 1, then draws a button
 * for each build index from 1 to scenesCount that loads that scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainDemoManager : MonoBehaviour
{
    public int scenesCount = 1;

    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        SceneManager.LoadScene(1);
    }

    void OnGUI()
    {
        GUIStyle guiStyle = new GUIStyle(GUI.skin.button);

        int fontSize = Screen.height / 25;

        guiStyle.fontSize = fontSize;
        guiStyle.alignment = TextAnchor.MiddleLeft;

        float size = Screen.height / 15;

        for (int i = 0; i < scenesCount; i++)
        {
            // Buttons stack down from the top-left; each is a fifteenth of the screen height tall,
            // with a tenth of that as the gap.
            if (GUI.Button(new Rect(10, size * i * 1.1f + 10, size * 10, size), NameFromIndex(i + 1), guiStyle))
            {
                SceneManager.LoadScene(i + 1);
            }
        }
    }
    /// <summary>
    /// Turns a build path into a bare file name, e.g. "Assets/Scenes/Demo.unity" becomes "Demo".
    /// </summary>
    static string NameFromIndex(int BuildIndex)
    {
        string path = SceneUtility.GetScenePathByBuildIndex(BuildIndex);
        int slash = path.LastIndexOf('/');
        string name = path.Substring(slash + 1);
        int dot = name.LastIndexOf('.');
        return name.Substring(0, dot);
    }
}
