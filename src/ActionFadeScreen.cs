/*
 * Fades out the referenced screen object's FadeImage child over the given duration and keeps that
 * object alive across scene loads.
 */
using UnityEngine;
[CreateAssetMenu(menuName = "Actions/Fade Screen") ]
public class ActionFadeScreen : ScriptableObject
{
    

    [SerializeField] ScriptableReference fadeScreenReference;
    public void FadeScreen(float duration)  
        {
            if (fadeScreenReference != null) 
            {
                fadeScreenReference.Reference.GetComponentInChildren<FadeImage>().Hide(duration);
                // Without this, the next scene load would destroy the fade overlay mid-fade.
                DontDestroyOnLoad(fadeScreenReference.Reference);
            }
        }
}
