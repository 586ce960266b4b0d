// Stand-in for Unity's web requests: each one goes to the web part of the server stand-in (stubs/Server).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public partial class WWWForm
    {
        internal readonly List<(string name, string value)> fields = new List<(string, string)>();
        public void AddField(string name, string value) => fields.Add((name, value));
        public void AddField(string name, int value) => AddField(name, value.ToString());
        public override string ToString() => string.Join("&", fields.Select(f => f.name + "=" + Uri.EscapeDataString(f.value ?? "")));
        public byte[] data => Encoding.UTF8.GetBytes(ToString());
    }

    /// <summary>A request in flight; done when the server stand-in answers.</summary>
    public partial class WebCall
    {
        public bool isDone;
        public string error, text;
        public WebCall(string url, string form)
        {
            if (ReadFile(url, this)) return;
            Server.GameServer.Web(url, form, (e, t) => { error = e; text = t ?? ""; isDone = true; });
        }
    }

    public partial class WWW : CustomYieldInstruction, IDisposable
    {
        readonly WebCall call;
        public readonly string url;
        public WWW(string url) : this(url, (string)null) { }
        public WWW(string url, WWWForm form) : this(url, form?.ToString()) { }
        public WWW(string url, byte[] data) : this(url, data == null ? null : Encoding.UTF8.GetString(data)) { }
        WWW(string url, string form) { this.url = url; call = new WebCall(url, form); }
        public override bool keepWaiting => !call.isDone;
        public bool isDone => call.isDone;
        /// <summary>
        /// Progress jumps from 0 to 1 in this stub, while Unity reports fractions during a
        /// download.
        /// </summary>
        public float progress => call.isDone ? 1f : 0f;
        public string error => call.isDone ? call.error : null;
        public string text => call.isDone && call.error == null ? call.text : "";
        /// <summary>
        /// Bytes here are the UTF-8 encoding of the text, not the raw response bytes that Unity
        /// gives.
        /// </summary>
        public byte[] bytes => Encoding.UTF8.GetBytes(text);
        public Texture2D texture => new Texture2D(2, 2) { name = url };
        public AssetBundle assetBundle => call.isDone && call.error == null ? AssetBundle.Read(url, call.text) : null;
        public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url);
        public void Dispose() { }
    }

    /// <summary>A bundle read from the text the server stand-in sent: one scene path a line.</summary>
    public partial class AssetBundle : Object
    {
        string[] scenePaths = new string[0];
        public bool isStreamedSceneAssetBundle => scenePaths.Length > 0;
        public string[] GetAllScenePaths() => scenePaths;
        public void Unload(bool unloadAllLoadedObjects) { }
        internal static AssetBundle Read(string url, string text) =>
            new AssetBundle { name = url, scenePaths = (text ?? "").Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray() };
    }

    public static partial class Caching
    {
        public static bool ready = true;
    }
}

namespace UnityEngine.Networking
{
    public partial class DownloadHandler
    {
        internal UnityWebRequest request;
        public string text => request.call?.text ?? "";
        public byte[] data => Encoding.UTF8.GetBytes(text);
    }
    public partial class DownloadHandlerAssetBundle : DownloadHandler
    {
        public static AssetBundle GetContent(UnityWebRequest www) => www.call != null && www.call.error == null ? AssetBundle.Read(www.url, www.call.text) : null;
    }
    public partial class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequest request;
        public override bool isDone => request.isDone;
    }

    public partial class UnityWebRequest : IDisposable
    {
        public string url, method = "GET";
        string form;
        internal WebCall call;
        public DownloadHandler downloadHandler;
        public UnityWebRequest(string url) { this.url = url; downloadHandler = new DownloadHandler { request = this }; }
        public static UnityWebRequest Get(string url) => new UnityWebRequest(url);
        public static UnityWebRequest Post(string url, WWWForm form) => new UnityWebRequest(url) { method = "POST", form = form?.ToString() };
        public static UnityWebRequest GetAssetBundle(string url) => new UnityWebRequest(url);
        /// <summary>
        /// This stub ignores the crc, while Unity checks the downloaded bundle against it.
        /// </summary>
        public static UnityWebRequest GetAssetBundle(string url, uint crc) => GetAssetBundle(url);
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            call = new WebCall(url, form);
            return new UnityWebRequestAsyncOperation { request = this };
        }
        public UnityWebRequestAsyncOperation Send() => SendWebRequest();
        public bool isDone => call != null && call.isDone;
        public string error => call?.error;
        public bool isNetworkError => call != null && call.isDone && call.error != null;
        /// <summary>
        /// This stub never flags an HTTP error and reports only 200 or 500, while Unity reports the
        /// real status code and flags codes from 400 up.
        /// </summary>
        public bool isHttpError => false;
        public long responseCode => call == null || !call.isDone ? 0 : call.error == null ? 200 : 500;
        public void Dispose() { }
    }
}
