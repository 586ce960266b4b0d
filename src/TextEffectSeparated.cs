using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Writes a text into this object's Text one character at a time, after a delay.
/// </summary>
public class TextEffectSeparated : MonoBehaviour
{
    public float interval = 0.05f;
    string text = "";
    float start;

    public void Set(string text, float delay)
    {
        this.text = text;
        start = Time.time + delay;
        Update();
    }

    void Update()
    {
        int shown = Mathf.Clamp(Mathf.FloorToInt((Time.time - start) / interval) + 1, 0, text.Length);
        GetComponent<Text>().text = Time.time < start ? "" : text.Substring(0, shown);
    }
}
