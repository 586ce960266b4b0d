// Test helper: starts the game in the host, with the server stand-in cleared, and runs input lines.
using System.Linq;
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
        Host.Start(options);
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
