using System.Collections;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// One timed act of a piece of the screen (opening, closing, a win flash): StartAct shows this
/// object for duration seconds, then raises finished and hides it again.
/// </summary>
public class GameAct : MonoBehaviour
{
    public float duration = 0.5f;
    public UnityEvent finished = new UnityEvent();

    public void StartAct()
    {
        gameObject.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(Act());
    }

    IEnumerator Act()
    {
        yield return new WaitForSeconds(duration);
        finished.Invoke();
        gameObject.SetActive(false);
    }
}
