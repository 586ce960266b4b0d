// Stand-in for the device's Android download manager (AndroidDownloadManager) and the plugin's log (Logs):
// a download is a web request to the server stand-in; opening the file records it, nothing is installed.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public static class AndroidDownloadManager
{
    static readonly Dictionary<long, (string file, UnityWebRequest request)> downloads = new Dictionary<long, (string, UnityWebRequest)>();
    /// <summary>The files opened (handed to the installer), in order.</summary>
    public static readonly List<string> opened = new List<string>();

    /// <summary>Starts fetching url into fileName; the id names the download.</summary>
    public static long StartDownload(string url, string fileName)
    {
        UnityWebRequest request = UnityWebRequest.Get(url);
        request.SendWebRequest();
        long id = downloads.Count + 1;
        downloads[id] = (fileName, request);
        return id;
    }

    /// <summary>STATUS_RUNNING, STATUS_FAILED or STATUS_SUCCESSFUL, as the device names them.</summary>
    public static string GetStatus(long id)
    {
        UnityWebRequest request = downloads[id].request;
        return !request.isDone ? "STATUS_RUNNING" : request.error != null ? "STATUS_FAILED" : "STATUS_SUCCESSFUL";
    }

    public static void OpenFile(long id)
    {
        opened.Add(downloads[id].file);
        Debug.Log("download manager: open " + downloads[id].file);
    }
}

public static class Logs
{
    public class Log
    {
        public void Info(string message) { Debug.Log(message); }
    }

    public static readonly Log Add = new Log();
}
