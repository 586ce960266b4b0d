using System.Collections;
using UnityEngine;

// Fades the CanvasGroup on this object in or out over duration seconds; it takes input only while faded in.
[RequireComponent(typeof(CanvasGroup))]
public class CanvasGroupFade : MonoBehaviour
{
    public float duration = 0.3f;

    public void FadeIn()
    {
        Fade(1f);
    }

    public void FadeOut()
    {
        Fade(0f);
    }

    void Fade(float to)
    {
        CanvasGroup group = GetComponent<CanvasGroup>();
        group.interactable = group.blocksRaycasts = to > 0f;
        StopAllCoroutines();
        StartCoroutine(Run(group, to));
    }

    IEnumerator Run(CanvasGroup group, float to)
    {
        float from = group.alpha;
        for (float t = 0f; t < duration; t += Time.deltaTime)
        {
            group.alpha = Mathf.Lerp(from, to, t / duration);
            yield return null;
        }
        group.alpha = to;
    }
}
