using System;
using System.Collections;
using UnityEngine;

// Tells whether the internet can be reached, as the login screens check it: a request to a public page.
public class InternetConnection : MonoBehaviour
{
    private static InternetConnection instance;

    public static InternetConnection Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("InternetConnection").AddComponent<InternetConnection>();
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }

    public void CheckAvailability(Action<bool> onResult)
    {
        StartCoroutine(Check(onResult));
    }

    private IEnumerator Check(Action<bool> onResult)
    {
        WWW ping = new WWW("https://www.google.com");
        yield return ping;
        onResult(string.IsNullOrEmpty(ping.error));
    }
}
