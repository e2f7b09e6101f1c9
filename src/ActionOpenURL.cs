/*
 * Opens a URL through Application.OpenURL, given either as a plain string or as the value of a
 * StringVariable.
 */
using UnityEngine;
using System.Runtime.InteropServices;
[CreateAssetMenu(menuName = "Actions/OpenURL") ]
public class ActionOpenURL : ScriptableObject
{
    [DllImport("__Internal")]
    private static extern void openWindow(string url);
    public void Load(string url)
    {
        Application.OpenURL(url);
    }

    public void Load(StringVariable variable)
    {
        Application.OpenURL(variable.Value);
    }
}
