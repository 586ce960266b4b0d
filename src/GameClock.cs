using System;
using System.Collections.Generic;
using UnityEngine;

// Something to do at a set time of the game's clock.
public class ClockEvent
{
    public readonly DateTime time;
    public readonly Action callback;

    public ClockEvent(DateTime time, Action callback)
    {
        this.time = time;
        this.callback = callback;
    }
}

// The game's clock: the local time as the game's frames advance it, and events that fire once at their time.
public static class GameClock
{
    private class Runner : MonoBehaviour
    {
        private void Update()
        {
            DateTime now = Now;
            while (events.Count > 0 && events[0].time <= now)
            {
                ClockEvent e = events[0];
                events.RemoveAt(0);
                e.callback();
            }
        }
    }

    private static readonly List<ClockEvent> events = new List<ClockEvent>();
    private static Runner runner;
    private static DateTime origin = DateTime.Now;

    public static DateTime Now
    {
        get { return origin.AddSeconds(Time.time); }
    }

    public static DateTime GetFutureTime(int seconds)
    {
        return Now.AddSeconds(seconds);
    }

    public static void AddEvent(ClockEvent e)
    {
        if (runner == null)
        {
            runner = new GameObject("GameClock").AddComponent<Runner>();
            UnityEngine.Object.DontDestroyOnLoad(runner.gameObject);
        }
        int i = events.FindLastIndex(x => x.time <= e.time);
        events.Insert(i + 1, e);
    }

    public static void RemoveAllEvents()
    {
        events.Clear();
    }
}
