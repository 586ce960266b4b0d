using System.Collections;
using UnityEngine;

// Moves or scales this object from `from` to `to` along an animation curve over duration seconds.
public class CurveTween : MonoBehaviour
{
    public enum Property { Position, Scale }

    public Property property;
    public Vector3 from, to = Vector3.one;
    public AnimationCurve curve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
    public float duration = 0.5f;

    // Stops the tween and puts the start state back.
    public void ResetTween()
    {
        StopAllCoroutines();
        Apply(0f);
    }

    public void StartTween()
    {
        StopAllCoroutines();
        StartCoroutine(Run());
    }

    IEnumerator Run()
    {
        for (float t = 0f; t < duration; t += Time.deltaTime)
        {
            Apply(curve.Evaluate(t / duration));
            yield return null;
        }
        Apply(curve.Evaluate(1f));
    }

    void Apply(float k)
    {
        Vector3 value = Vector3.LerpUnclamped(from, to, k);
        if (property == Property.Scale)
            transform.localScale = value;
        else
            transform.localPosition = value;
    }
}
