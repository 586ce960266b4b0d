using System;
using UnityEngine;
using UnityEngine.UI;

// A countdown label: the whole seconds left until the end time on the game's clock, down to 0.
public class UIClock : MonoBehaviour
{
    public Text text;
    private DateTime endTime;
    private bool running;

    public void StartClock(DateTime endTime)
    {
        this.endTime = endTime;
        running = true;
        Show();
    }

    void Update()
    {
        if (running)
            Show();
    }

    private void Show()
    {
        int left = (int)(endTime - GameClock.Now).TotalSeconds;
        if (left <= 0)
        {
            left = 0;
            running = false;
        }
        text.text = left.ToString();
    }
}
