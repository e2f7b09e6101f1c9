/*
 * Counts render callbacks per real-time second and draws the count in the top-right corner, adding
 * the target frame rate when one is set. It also runs in edit mode.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class GUIFPS : MonoBehaviour
{
    /// <summary>
    /// Callbacks counted in the current window; fpsResult holds the count from the last completed
    /// window.
    /// </summary>
    int fps = 0;
    float timer = 0;
    int fpsResult = 0;
    Text text;

    void OnGUI()
    {
        GUIStyle guiStyle = new GUIStyle();

        int fontSize = Screen.height / 10;

        guiStyle.fontSize = fontSize;
        guiStyle.normal.textColor = Color.black;
        guiStyle.alignment = TextAnchor.UpperRight;

        // The label is drawn twice, black and then white, offset by 2 pixels to give a shadowed
        // readout. The font size is a tenth of the screen height.
        GUI.Label(new Rect(Screen.width - 200 - 20, 0, 200, 200), Get(), guiStyle);

        guiStyle.fontSize = fontSize + 2;
        guiStyle.normal.textColor = Color.white;
        guiStyle.alignment = TextAnchor.UpperRight;

        GUI.Label(new Rect(Screen.width - 200 + 2 - 20, 2, 200, 200), Get(), guiStyle);
    }

    public string Get()
    {
        // A targetFrameRate of zero or less means no cap, so only the measured count is shown,
        // e.g. "58" rather than "58 / 60".
        if (Application.targetFrameRate > 0)
        {
            return fpsResult.ToString() + " / " + Application.targetFrameRate.ToString();
        }
        else
        {
            return fpsResult.ToString();
        }
    }

    void OnRenderObject()
    {
        fps++;
        // The count is published and reset once more than one second of unscaled real time has
        // passed since the last reset.
        if (Time.realtimeSinceStartup > timer + 1.0f)
        {
            timer = Time.realtimeSinceStartup;
            fpsResult = fps;
            fps = 0;
        }
    }
}
