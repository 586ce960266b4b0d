using Interpolate;
using UnityEngine;

/// <summary>
/// A popup that opens and closes, either at once or growing from and shrinking to nothing over
/// time seconds.
/// </summary>
public class UIPopUp : MonoBehaviour
{
    public float time = 0.25f;
    int act;

    public void Open(bool animate)
    {
        act++;
        gameObject.SetActive(true);
        transform.localScale = Vector3.one;
        if (animate) new Scale(transform, Vector3.zero, Vector3.one, time);
    }

    public void Close(bool animate)
    {
        int closing = ++act;
        if (animate && gameObject.activeInHierarchy)
            new Scale(transform, transform.localScale, Vector3.zero, time, () => { if (closing == act) gameObject.SetActive(false); });
        else
            gameObject.SetActive(false);
    }
}
