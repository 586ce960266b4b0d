using System;
using System.Collections;
using SimpleJSON;
using UnityEngine;

// The game's web services, in the folder WebServices.folder at SFS.databaseAddress. Each request is sent when it is
// made and calls back once, on a later frame: with the answer when its "status" is 1, else with the answer's "message"
// (or the HTTP error).
public static class WebServices
{
    /// <summary>The folder of the web services on the game's server: WEB_SERVICES, else web_service.</summary>
    public static string folder = Environment.GetEnvironmentVariable("WEB_SERVICES") ?? "web_service";

    public abstract class Request
    {
        protected Request(string service, Action<JSONNode> onAnswer, Action<string> onFailure, params string[] fields)
        {
            WWWForm form = new WWWForm();
            for (int i = 0; i + 1 < fields.Length; i += 2)
                form.AddField(fields[i], fields[i + 1]);
            Runner.Get().StartCoroutine(Send("http://" + SFS.databaseAddress + "/" + folder + "/" + service, form, onAnswer, onFailure));
        }

        static IEnumerator Send(string url, WWWForm form, Action<JSONNode> onAnswer, Action<string> onFailure)
        {
            yield return null;
            WWW request = new WWW(url, form);
            yield return request;

            JSONNode answer = null;
            string error = request.error;
            if (error == null)
            {
                try
                {
                    answer = JSON.Parse(request.text);
                }
                catch (Exception)
                {
                    error = "Invalid answer from the server";
                }
            }
            if (error == null && answer["status"].AsInt != 1)
                error = string.IsNullOrEmpty(answer["message"].Value) ? "Request failed" : answer["message"].Value;

            if (error != null)
                onFailure(error);
            else
                onAnswer(answer);
        }
    }

    /// <summary>Answers {"status":1,"password":ENCRYPTED}.</summary>
    public class PasswordEncryption : Request
    {
        public PasswordEncryption(string password, Action<string> onEncrypted, Action<string> onFailure)
            : base("password_encryption", answer => onEncrypted(answer["password"].Value), onFailure, "password", password)
        {
        }
    }

    /// <summary>Answers {"status":1,"pin":PIN}.</summary>
    public class MobilePinRequest : Request
    {
        public MobilePinRequest(string userName, string password, int countryCode, string mobileNo, Action<string> onPin, Action<string> onFailure)
            : base("mobile_pin_request", answer => onPin(answer["pin"].Value), onFailure,
                   "user_name", userName, "password", password, "country_code", countryCode.ToString(), "mobile_no", mobileNo)
        {
        }
    }

    /// <summary>Sends the value under its type's name (e.g. email=...); answers {"status":1,"message":TEXT}.</summary>
    public class ForgotPasswordRequest : Request
    {
        public ForgotPasswordRequest(string value, string type, Action<string> onSuccess, Action<string> onFailure)
            : base("forgot_password", answer => onSuccess(answer["message"].Value), onFailure, "type", type, type, value)
        {
        }
    }

    /// <summary>The version check Splash makes: answers {"status":1,"app_version":VERSION,...}.</summary>
    public class LatestBuildVersionsInfo : Request
    {
        public LatestBuildVersionsInfo(string deviceType, Action<string> onVersion, Action<string> onFailure)
            : base("get_version_blackjack", answer => onVersion(answer["app_version"].Value), onFailure, "device_type", deviceType)
        {
        }
    }

    /// <summary>Runs the requests: one object kept across scenes.</summary>
    class Runner : MonoBehaviour
    {
        static Runner instance;

        public static Runner Get()
        {
            if (instance == null)
            {
                GameObject go = new GameObject("WebServices");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<Runner>();
            }
            return instance;
        }
    }
}
