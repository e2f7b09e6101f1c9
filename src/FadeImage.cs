/*
 * Fades this object's Image to transparent with a coroutine that lowers its alpha once per frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class FadeImage : MonoBehaviour
{
    /// <summary>
    /// Fades this object's Image alpha to 0 over duration seconds.
    /// </summary>
    public void Hide(float duration)
    {
        StartCoroutine(Fade(GetComponent<Image>(), duration));
    }

    IEnumerator Fade(Image image, float duration)
    {
        Color color = image.color;
        float start = color.a;
        float counter = 0f;
        while (counter < duration)
        {
            counter += Time.deltaTime;
            // Lerp clamps t, so the last step lands on 0; for example, start 1 and duration 2 give
            // alpha 0.75 after 0.5 seconds.
            color.a = Mathf.Lerp(start, 0f, counter / duration);
            image.color = color;
            yield return null;
        }
        color.a = 0f;
        image.color = color;
    }
}
