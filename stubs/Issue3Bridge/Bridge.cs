// TEMPORARY bridge, to be deleted when issue 3's branch is merged: the parts issue 3 writes that the lobby needs to
// build and run on this branch (WebServices.PasswordEncryption, the device location, the Color.transparent extension).
using System;
using System.Collections;
using UnityEngine;

namespace UnityEngine
{
    public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }
    public struct LocationInfo { public float latitude, longitude, altitude, horizontalAccuracy; public double timestamp; }
    public class LocationService
    {
        public bool isEnabledByUser;
        public LocationServiceStatus status;
        public LocationInfo lastData;
        public void Start() { status = LocationServiceStatus.Running; }
        public void Stop() { status = LocationServiceStatus.Stopped; }
    }
    public static partial class Input { public static readonly LocationService location = new LocationService(); }
}

public static class ColorExtensions
{
    public static Color transparent(this Color c) { c.a = 0f; return c; }
}

public class WebServices
{
    /// <summary>Asks the game's web service for the encrypted form of a password; the answer's text is that form.</summary>
    public class PasswordEncryption
    {
        public PasswordEncryption(string plain, Action<string> onEncrypted, Action<string> onFailure)
        {
            WWWForm form = new WWWForm();
            form.AddField("password", plain);
            Runner runner = new GameObject("PasswordEncryption").AddComponent<Runner>();
            runner.StartCoroutine(Run(runner, new WWW("http://" + SFS.databaseAddress + "/primecasino_admin/index.php/Web_service/password_encryption", form), onEncrypted, onFailure));
        }

        static IEnumerator Run(Runner runner, WWW www, Action<string> onEncrypted, Action<string> onFailure)
        {
            yield return www;
            UnityEngine.Object.Destroy(runner.gameObject);
            if (string.IsNullOrEmpty(www.error) && www.text.Length > 0) onEncrypted(www.text.Trim());
            else onFailure(www.error ?? "Empty answer");
        }

        class Runner : MonoBehaviour { }
    }
}
