// Stand-in for the Facebook SDK's sign-in (Facebook.Unity): no network; sign-in succeeds as the account the operator set
// (the host's `signin` command), or is cancelled when none is set; the graph API answers from that account.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;
    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string RawResult { get; }
        IDictionary<string, object> ResultDictionary { get; }
        bool Cancelled { get; }
        string Error { get; }
    }
    public interface ILoginResult : IResult { AccessToken AccessToken { get; } }
    public interface IGraphResult : IResult { Texture2D Texture { get; } }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }
        public string UserId { get; internal set; }
        public DateTime ExpirationTime { get; internal set; }
    }

    class Result : ILoginResult, IGraphResult
    {
        public IDictionary<string, object> ResultDictionary { get; set; } = new Dictionary<string, object>();
        public string RawResult => System.Text.Json.JsonSerializer.Serialize(ResultDictionary);
        public bool Cancelled { get; set; }
        public string Error { get; set; }
        public AccessToken AccessToken { get; set; }
        public Texture2D Texture { get; set; }
    }

    public static class FB
    {
        /// <summary>The account sign-in succeeds as (id, first_name, last_name, email); null: the person cancels.</summary>
        public static Dictionary<string, string> account;

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

        public static void SignInAs(string id, string firstName, string lastName, string email) =>
            account = new Dictionary<string, string> { ["id"] = id, ["first_name"] = firstName, ["last_name"] = lastName, ["email"] = email, ["name"] = firstName + " " + lastName };

        /// <summary>
        /// onHideUnity is ignored here, while the Facebook SDK calls it when its own dialogs hide
        /// or show the game.
        /// </summary>
        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void LogOut() => AccessToken.CurrentAccessToken = null;

        /// <summary>
        /// The permissions are ignored and no dialog appears here, while the Facebook SDK asks the
        /// person to grant them.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            Result result = new Result { Cancelled = account == null };
            if (account != null)
            {
                AccessToken.CurrentAccessToken = new AccessToken { UserId = account["id"], ExpirationTime = DateTime.Now.AddDays(60) };
                result.AccessToken = AccessToken.CurrentAccessToken;
                result.ResultDictionary["user_id"] = account["id"];
            }
            Debug.Log("facebook: sign-in " + (account == null ? "cancelled" : "as " + account["id"]));
            callback?.Invoke(result);
        }

        /// <summary>"/me?fields=a,b" gives those fields of the account; "/me/picture" a blank picture.</summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData = null)
        {
            // The HTTP method and formData are ignored here and no request goes out, while the
            // Facebook SDK sends both to the Graph API.
            Result result = new Result();
            if (!IsLoggedIn || account == null)
                result.Error = "Not signed in";
            else if (query.StartsWith("/me/picture"))
                result.Texture = new Texture2D(1, 1) { name = "picture of " + account["id"] };
            else
            {
                int at = query.IndexOf("fields=");
                IEnumerable<string> fields = at < 0 ? new[] { "id", "name" } : query.Substring(at + 7).Split('&')[0].Split(',');
                foreach (string f in fields.Where(account.ContainsKey))
                    result.ResultDictionary[f] = account[f];
            }
            callback?.Invoke(result);
        }
    }
}
