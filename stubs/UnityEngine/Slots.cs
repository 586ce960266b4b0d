// Stand-in for the Unity engine: the members the slot game adds (material texture scale, local files read by web requests).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public partial class Material
    {
        public readonly Dictionary<string, Vector2> textureScales = new Dictionary<string, Vector2>();
        public void SetTextureScale(string name, Vector2 scale) => textureScales[name] = scale;
    }

    public partial class WebCall
    {
        /// <summary>A file:// URL reads the file on this machine, as the player does.</summary>
        static bool ReadFile(string url, WebCall call)
        {
            if (!url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) return false;
            string path = new Uri(url).LocalPath;
            Console.WriteLine("file <- " + path);
            if (File.Exists(path)) call.text = File.ReadAllText(path);
            else call.error = "Cannot read " + path;
            call.isDone = true;
            return true;
        }
    }
}
