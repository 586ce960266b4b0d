using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays a sprite sheet on this object's Image: the sheet is cut into columns x rows frames, shown
/// in turn from the top left, once each time the object is shown, or over and over with loop.
/// </summary>
public class SheetAnimation : MonoBehaviour
{
    public float framesPerSecond = 25;
    Sprite[] frames = new Sprite[0];
    bool loop;
    float time;

    public void SetImage(Texture2D sheet, int columns, int rows, bool loop)
    {
        this.loop = loop;
        float w = sheet.width / (float)columns, h = sheet.height / (float)rows;
        frames = new Sprite[columns * rows];
        for (int i = 0; i < frames.Length; i++)
            frames[i] = Sprite.Create(sheet, new Rect(i % columns * w, (rows - 1 - i / columns) * h, w, h), new Vector2(.5f, .5f));
        time = 0;
    }

    void OnEnable()
    {
        time = 0;
    }

    void Update()
    {
        if (frames.Length == 0) return;
        int frame = (int)(time * framesPerSecond);
        GetComponent<Image>().sprite = frames[loop ? frame % frames.Length : Mathf.Min(frame, frames.Length - 1)];
        time += Time.deltaTime;
    }
}
