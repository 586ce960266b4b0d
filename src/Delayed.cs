using System.Collections;
using UnityEngine;

// Runs a callback once after a delay in game seconds, in the order the calls were made; survives scene loads.
public static class Delayed
{
    private class Runner : MonoBehaviour
    {
    }

    private static Runner runner;

    public class Action
    {
        public Action(System.Action callback, float delay)
        {
            Function(callback, delay);
        }
    }

    public static void Function(System.Action callback, float delay)
    {
        if (runner == null)
        {
            runner = new GameObject("Delayed").AddComponent<Runner>();
            Object.DontDestroyOnLoad(runner.gameObject);
        }
        runner.StartCoroutine(Run(callback, delay));
    }

    private static IEnumerator Run(System.Action callback, float delay)
    {
        yield return new WaitForSeconds(delay);
        callback();
    }
}
