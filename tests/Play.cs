// Test helper: starts the game in the host, with the server stand-in cleared, and runs input lines.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    /// <summary>Starts the game afresh at the Splash scene.</summary>
    public static void Start(params string[] options)
    {
        Debug.echo = false;
        Server.GameServer.Reset();
        // A new run holds no balance sync left waiting by the last one.
        typeof(UserProfileSync).GetField("fetching", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        Host.Start(options);
    }

    /// <summary>At the Login scene: logs in with LobbyLogin as alice (id 7, 250.5, avatar 3), as a person would; the lobby opens.</summary>
    public static void LobbyLogin()
    {
        Do("type Canvas/LoginCanvas/Username alice", "type Canvas/LoginCanvas/Password secret1", "click Canvas/LoginCanvas/LobbyLogin", "wait 0.1",
            "web password_encryption {\"status\":1,\"password\":\"ENC\"}", "wait 0.1",
            "reply Login {\"databaseGameStatus\":0,\"userDetailId\":7,\"username\":\"alice\",\"amount\":250.5,\"useravtar\":3}", "wait 0.3");
    }

    /// <summary>Runs input lines as a person would type them.</summary>
    public static void Do(params string[] lines)
    {
        foreach (string line in lines) Host.Do(line);
    }

    public static GameObject Find(string path) => GameObject.Find(path);

    public static string Text(string path) => Find(path).GetComponent<UnityEngine.UI.Text>().text;

    public static bool Shown(string path) => Find(path) != null;

    /// <summary>The parameters of the last request the server stand-in got for cmd.</summary>
    public static Sfs2X.Entities.Data.SFSObject Sent(string cmd) => Server.GameServer.Requests.Last(r => r.Cmd == cmd).Params;

    public static bool Logged(string part) => Debug.lines.Any(l => l.Contains(part));
}
