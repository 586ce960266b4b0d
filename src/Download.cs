using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Downloads that run over the next frames and report through their callbacks.
/// </summary>
public static class Download
{
    class Runner : MonoBehaviour
    {
    }

    static Runner runner;

    /// <summary>
    /// A texture fetched through a web request: onDone gets it, or onFail the error; exactly one of
    /// them is called, on a later frame.
    /// </summary>
    public class Image
    {
        public Image(string url, bool start, Action<Texture2D> onDone, Action<string> onFail)
        {
            if (!start) return;
            if (runner == null)
            {
                runner = new GameObject("Download").AddComponent<Runner>();
                UnityEngine.Object.DontDestroyOnLoad(runner.gameObject);
            }
            runner.StartCoroutine(Get(url, onDone, onFail));
        }

        static IEnumerator Get(string url, Action<Texture2D> onDone, Action<string> onFail)
        {
            UnityWebRequest request = UnityWebRequest.Get(url);
            yield return request.SendWebRequest();
            if (request.isNetworkError || request.isHttpError)
            {
                onFail(request.error);
                yield break;
            }
            Texture2D tex = new Texture2D(2, 2);
            tex.name = System.IO.Path.GetFileNameWithoutExtension(url);
            if (tex.LoadImage(request.downloadHandler.data)) onDone(tex);
            else onFail("Not an image: " + url);
        }
    }
}
