using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts this object's Text from one amount up (or down) to another over duration seconds, after
/// a delay.
/// </summary>
public class TextEffectIncrement : MonoBehaviour
{
    public float duration = 1f;
    public string prefix = "";
    double from, to;
    float start;

    public void Set(double from, double to, float delay = 0)
    {
        this.from = from;
        this.to = to;
        start = Time.time + delay;
        Update();
    }

    void Update()
    {
        float k = duration <= 0 ? 1 : Mathf.Clamp01((Time.time - start) / duration);
        GetComponent<Text>().text = prefix + FormattedString.FromDouble(from + (to - from) * k, true, false);
    }
}
