// The operator's commands to the server stand-in (stubs/Server).
using Server;
using Sfs2X.Entities.Data;

public static partial class Host
{
    /// <summary>
    /// Split separates the command name from its JSON payload; an empty payload is replaced by "{}"
    /// so NewFromJsonData is never handed an empty string.
    /// </summary>
    [Command("reply")]
    static void Reply(string args)
    {
        var (cmd, json) = Split(args);
        GameServer.Reply(cmd, SFSObject.NewFromJsonData(json.Length == 0 ? "{}" : json));
    }

    /// <summary>
    /// Same parsing as reply, but the object is sent through GameServer.Push.
    /// </summary>
    [Command("push")]
    static void Push(string args)
    {
        var (cmd, json) = Split(args);
        GameServer.Push(cmd, SFSObject.NewFromJsonData(json.Length == 0 ? "{}" : json));
    }

    /// <summary>
    /// Both parts go to GameServer.Fail as plain text, with no JSON parsing.
    /// </summary>
    [Command("fail")]
    static void Fail(string args)
    {
        var (what, text) = Split(args);
        GameServer.Fail(what, text);
    }

    /// <summary>
    /// Any arguments are ignored.
    /// </summary>
    [Command("drop")]
    static void Drop(string args) => GameServer.Drop();

    [Command("web")]
    static void Web(string args)
    {
        var (part, body) = Split(args);
        GameServer.QueueWeb(part, body);
    }
}
