// The game's static wrapper over the SmartFoxServer 2X client: connection, zone login, rooms, extension calls and server events.
using System;
using System.Collections.Generic;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using UnityEngine;

/// <summary>
/// Every result comes through a callback run on a later frame (from the "SFS" object's Update),
/// never inside the call, and each call gets exactly one of its success or failure callbacks.
/// An extension reply with any payload is a success; failures are connection or server errors.
/// </summary>
public static class SFS
{
    public const int Port = 9933;

    public static event Action<string> ConnectionToServerLost;
    /// <summary>Every extension message: replies to CallExtension and SendExtensionRequest, and pushes.</summary>
    public static event Action<string, SFSObject, Room> ExtensionResponseReceived;
    /// <summary>sender is the sending user's name.</summary>
    public static event Action<string, string, Room> PublicMessageReceived;

    static Link link;
    static GameObject runner;
    static string lastUser;
    static readonly List<Action> later = new List<Action>();

    public static string databaseAddress { get { return Server.GameServer.Address; } }
    public static bool connected { get { return link != null && link.sfs.IsConnected; } }
    public static bool loggedIn { get { return connected && link.sfs.CurrentZone != null; } }
    public static string currentZone { get { return loggedIn ? link.sfs.CurrentZone : null; } }
    public static Room currentRoom { get { return connected ? link.sfs.LastJoinedRoom : null; } }

    public static void Connect(Action onSuccess, Action<string> onFailure)
    {
        Init();
        if (connected)
        {
            Later(onSuccess);
            return;
        }
        if (link == null || !link.sfs.IsConnecting)
        {
            link = new Link();
            link.sfs.Connect(databaseAddress, Port);
        }
        link.connects.Add(new Call(onSuccess, onFailure));
    }

    /// <summary>Connects first when not connected; logs out first when already logged in.</summary>
    public static void Login(string userName, string password, string zoneName, Action onSuccess, Action<string> onFailure)
    {
        Init();
        if (!connected)
            Connect(() => Login(userName, password, zoneName, onSuccess, onFailure), onFailure);
        else if (loggedIn)
            Logout(() => Login(userName, password, zoneName, onSuccess, onFailure), onFailure);
        else
        {
            link.logins.Enqueue(new Call(onSuccess, onFailure));
            link.sfs.Login(userName, password, zoneName);
        }
    }

    /// <summary>Keeps the connection open. Succeeds at once when not logged in.</summary>
    public static void Logout(Action onSuccess = null, Action<string> onFailure = null)
    {
        Init();
        if (!loggedIn)
        {
            Later(onSuccess);
            return;
        }
        link.logouts.Enqueue(new Call(onSuccess, onFailure));
        link.sfs.Logout();
    }

    /// <summary>Calls still waiting fail with "Disconnected"; ConnectionToServerLost is not raised.</summary>
    public static void Disconnect(Action cb = null)
    {
        Init();
        Link old = link;
        if (old != null && (old.sfs.IsConnected || old.sfs.IsConnecting))
        {
            link = null;
            old.sfs.Disconnect();
            Later(() => old.FailAll("Disconnected"));
        }
        Later(cb);
    }

    /// <summary>Logs the last logged-in user in to another zone; succeeds at once for the zone already in.</summary>
    public static void SwitchZone(string zoneName, Action onSuccess, Action<string> onFailure)
    {
        Init();
        if (loggedIn && currentZone == zoneName)
            Later(onSuccess);
        else if (lastUser == null)
            Later(() => Fail(onFailure, "Not logged in"));
        else
            Login(lastUser, string.Empty, zoneName, onSuccess, onFailure);
    }

    /// <summary>Rooms are joined one at a time: joining leaves the room joined before.</summary>
    public static void JoinRoom(string roomName, Action<Room> onSuccess, Action<string> onFailure)
    {
        Init();
        if (NotConnected(onFailure))
            return;
        link.joins.Enqueue(new Call((data, room) => { if (onSuccess != null) onSuccess(room); }, onFailure));
        link.sfs.JoinRoom(roomName);
    }

    public static void LeaveRoom(Room room, Action onSuccess, Action<string> onFailure)
    {
        Init();
        if (room == null)
        {
            Later(() => Fail(onFailure, "Not in a room"));
            return;
        }
        if (NotConnected(onFailure))
            return;
        link.leaves.Enqueue(new Call(onSuccess, onFailure));
        link.sfs.LeaveRoom(room);
    }

    /// <summary>Sends to the room, or to the zone when room is null. Callbacks may be null.</summary>
    public static void CallExtension(string cmd, SFSObject parameters, Room room, Action<SFSObject, Room> onSuccess, Action<string> onFailure)
    {
        Init();
        if (NotConnected(onFailure))
            return;
        int id = link.sfs.SendExtensionRequest(cmd, parameters, room);
        link.extensions[id] = new Call(onSuccess, onFailure);
    }

    /// <summary>Sends to the zone.</summary>
    public static void CallExtension(string cmd, SFSObject parameters, Action<SFSObject, Room> onSuccess, Action<string> onFailure)
    {
        CallExtension(cmd, parameters, null, onSuccess, onFailure);
    }

    /// <summary>Fire and forget, to the current room (the zone when in none); the reply comes only through ExtensionResponseReceived.</summary>
    public static void SendExtensionRequest(string cmd, SFSObject parameters)
    {
        Init();
        if (connected)
            link.sfs.SendExtensionRequest(cmd, parameters, currentRoom);
        else
            Debug.Log("SFS: not connected, " + cmd + " not sent");
    }

    /// <summary>To the current room; the server sends it back to everyone in it through PublicMessageReceived.</summary>
    public static void SendNewPublicMessage(string message)
    {
        Init();
        if (currentRoom != null)
            link.sfs.SendPublicMessage(message, currentRoom);
        else
            Debug.Log("SFS: not in a room, public message not sent");
    }

    // ===== frame hook =====

    static void Init()
    {
        // Unity-style null check, also true once the object was destroyed.
        if (runner != null)
            return;
        runner = new GameObject("SFS");
        runner.AddComponent<Runner>();
        UnityEngine.Object.DontDestroyOnLoad(runner);
    }

    class Runner : MonoBehaviour
    {
        void Update()
        {
            if (link != null)
                link.sfs.ProcessEvents();
            Action[] now = later.ToArray();
            later.Clear();
            foreach (Action a in now)
                Safe(a);
        }
    }

    static void Later(Action action)
    {
        if (action != null)
            later.Add(action);
    }

    static bool NotConnected(Action<string> onFailure)
    {
        if (connected)
            return false;
        Later(() => Fail(onFailure, "Not connected to the server"));
        return true;
    }

    static void Fail(Action<string> onFailure, string error)
    {
        if (onFailure != null)
            onFailure(error);
    }

    /// <summary>Runs game code as Unity would: an exception is logged and the frame goes on.</summary>
    static void Safe(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    // ===== one connection and the calls waiting on it =====

    class Call
    {
        public readonly Action<SFSObject, Room> Ok;
        public readonly Action<string> Failed;

        public Call(Action<SFSObject, Room> ok, Action<string> failed)
        {
            Ok = ok;
            Failed = failed;
        }

        public Call(Action ok, Action<string> failed) : this((data, room) => { if (ok != null) ok(); }, failed) { }

        public void Succeed(SFSObject data, Room room)
        {
            if (Ok != null)
                Safe(() => Ok(data, room));
        }

        public void Fail(string error)
        {
            if (Failed != null)
                Safe(() => Failed(error));
        }
    }

    class Link
    {
        public readonly SmartFox sfs = new SmartFox();
        public readonly List<Call> connects = new List<Call>();
        public readonly Queue<Call> logins = new Queue<Call>();
        public readonly Queue<Call> logouts = new Queue<Call>();
        public readonly Queue<Call> joins = new Queue<Call>();
        public readonly Queue<Call> leaves = new Queue<Call>();
        public readonly Dictionary<int, Call> extensions = new Dictionary<int, Call>();

        public Link()
        {
            sfs.AddEventListener(SFSEvent.CONNECTION, OnConnection);
            sfs.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
            sfs.AddEventListener(SFSEvent.LOGIN, e =>
            {
                lastUser = (string)e.Params["user"];
                Next(logins).Succeed(null, null);
            });
            sfs.AddEventListener(SFSEvent.LOGIN_ERROR, e => Next(logins).Fail(Text(e)));
            sfs.AddEventListener(SFSEvent.LOGOUT, e => Next(logouts).Succeed(null, null));
            sfs.AddEventListener(SFSEvent.ROOM_JOIN, e => Next(joins).Succeed(null, (Room)e.Params["room"]));
            sfs.AddEventListener(SFSEvent.ROOM_JOIN_ERROR, e => Next(joins).Fail(Text(e)));
            sfs.AddEventListener(SFSEvent.USER_EXIT_ROOM, e => Next(leaves).Succeed(null, (Room)e.Params["room"]));
            sfs.AddEventListener(SFSEvent.ROOM_LEAVE_ERROR, e => Next(leaves).Fail(Text(e)));
            sfs.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
            sfs.AddEventListener(SFSEvent.EXTENSION_ERROR, e => Take((int)e.Params["requestId"]).Fail(Text(e)));
            sfs.AddEventListener(SFSEvent.PUBLIC_MESSAGE, e =>
            {
                if (PublicMessageReceived != null)
                    Safe(() => PublicMessageReceived((string)e.Params["sender"], (string)e.Params["message"], (Room)e.Params["room"]));
            });
        }

        void OnConnection(SFSEvent e)
        {
            Call[] waiting = connects.ToArray();
            connects.Clear();
            bool success = (bool)e.Params["success"];
            foreach (Call c in waiting)
            {
                if (success)
                    c.Succeed(null, null);
                else
                    c.Fail(Text(e));
            }
        }

        void OnConnectionLost(SFSEvent e)
        {
            string reason = (string)e.Params["reason"];
            if (reason == "manual")
                return;
            Debug.Log("SFS: connection lost: " + reason);
            FailAll(reason);
            if (ConnectionToServerLost != null)
                Safe(() => ConnectionToServerLost(reason));
        }

        void OnExtensionResponse(SFSEvent e)
        {
            string cmd = (string)e.Params["cmd"];
            SFSObject data = (SFSObject)e.Params["params"];
            Room room = (Room)e.Params["room"];
            Take((int)e.Params["requestId"]).Succeed(data, room);
            if (ExtensionResponseReceived != null)
                Safe(() => ExtensionResponseReceived(cmd, data, room));
        }

        public void FailAll(string error)
        {
            List<Call> waiting = new List<Call>(connects);
            foreach (Queue<Call> q in new[] { logins, logouts, joins, leaves })
                waiting.AddRange(q);
            waiting.AddRange(extensions.Values);
            connects.Clear();
            logins.Clear();
            logouts.Clear();
            joins.Clear();
            leaves.Clear();
            extensions.Clear();
            foreach (Call c in waiting)
                c.Fail(error);
        }

        Call Take(int requestId)
        {
            Call c;
            if (extensions.TryGetValue(requestId, out c))
                extensions.Remove(requestId);
            return c ?? None;
        }

        static Call Next(Queue<Call> calls)
        {
            return calls.Count > 0 ? calls.Dequeue() : None;
        }

        static string Text(SFSEvent e)
        {
            return (string)e.Params["errorMessage"];
        }

        static readonly Call None = new Call((Action)null, null);
    }
}
