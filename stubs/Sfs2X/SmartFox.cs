// Replacement for the SmartFoxServer 2X client (Sfs2X.SmartFox), talking in process to the game server stand-in Server.GameServer.
using System;
using System.Collections.Generic;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Server;

namespace Sfs2X
{
    /// <summary>
    /// Requests go to the server at once; its answers are queued and reach the listeners only from
    /// ProcessEvents(), each ProcessEvents() handling the events queued before it started. The
    /// state (zone, room, connected) follows the events as they are processed, except that a lost
    /// connection or Disconnect() closes the client at once. Single-threaded, like a game's frame loop.
    /// </summary>
    public class SmartFox
    {
        readonly Dictionary<string, List<Action<SFSEvent>>> listeners = new Dictionary<string, List<Action<SFSEvent>>>();
        readonly Queue<SFSEvent> events = new Queue<SFSEvent>();
        int lastRequestId;

        public bool IsConnected { get; private set; }
        public bool IsConnecting { get; private set; }
        public string CurrentZone { get; private set; }
        public Room LastJoinedRoom { get; private set; }

        public void AddEventListener(string type, Action<SFSEvent> listener)
        {
            List<Action<SFSEvent>> list;
            if (!listeners.TryGetValue(type, out list))
                listeners[type] = list = new List<Action<SFSEvent>>();
            list.Add(listener);
        }

        public void RemoveAllEventListeners()
        {
            listeners.Clear();
        }

        public void Connect(string host, int port)
        {
            if (IsConnected || IsConnecting)
                return;
            IsConnecting = true;
            GameServer.Connect(this, host, port);
        }

        public void Disconnect()
        {
            if (!IsConnected && !IsConnecting)
                return;
            Close();
            GameServer.Disconnect(this);
            Post(SFSEvent.CONNECTION_LOST, "reason", "manual");
        }

        public void Login(string userName, string password, string zoneName)
        {
            if (IsConnected)
                GameServer.Login(this, userName, password, zoneName);
        }

        public void Logout()
        {
            if (IsConnected)
                GameServer.Logout(this);
        }

        public void JoinRoom(string roomName)
        {
            if (IsConnected)
                GameServer.Join(this, roomName);
        }

        public void LeaveRoom(Room room)
        {
            if (IsConnected)
                GameServer.Leave(this, room);
        }

        /// <summary>Sends an extension request to the room, or to the zone when room is null; returns its id (0 when not sent).</summary>
        public int SendExtensionRequest(string cmd, SFSObject parameters, Room room = null)
        {
            if (!IsConnected)
                return 0;
            int id = ++lastRequestId;
            GameServer.Extension(this, id, cmd, parameters ?? new SFSObject(), room);
            return id;
        }

        public void SendPublicMessage(string message, Room room)
        {
            if (IsConnected)
                GameServer.PublicMessage(this, message, room);
        }

        public void ProcessEvents()
        {
            for (int n = events.Count; n > 0 && events.Count > 0; n--)
            {
                SFSEvent e = events.Dequeue();
                Apply(e);
                List<Action<SFSEvent>> list;
                if (!listeners.TryGetValue(e.Type, out list))
                    continue;
                foreach (Action<SFSEvent> listener in list.ToArray())
                {
                    try
                    {
                        listener(e);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Sfs2X: error in a " + e.Type + " listener: " + ex);
                    }
                }
            }
        }

        void Apply(SFSEvent e)
        {
            switch (e.Type)
            {
                case SFSEvent.CONNECTION:
                    IsConnecting = false;
                    IsConnected = (bool)e.Params["success"];
                    break;
                case SFSEvent.CONNECTION_LOST:
                    Close();
                    break;
                case SFSEvent.LOGIN:
                    if (IsConnected) CurrentZone = (string)e.Params["zone"];
                    break;
                case SFSEvent.LOGOUT:
                    CurrentZone = null;
                    LastJoinedRoom = null;
                    break;
                case SFSEvent.ROOM_JOIN:
                    if (IsConnected) LastJoinedRoom = (Room)e.Params["room"];
                    break;
                case SFSEvent.USER_EXIT_ROOM:
                    if (LastJoinedRoom == (Room)e.Params["room"]) LastJoinedRoom = null;
                    break;
            }
        }

        void Close()
        {
            IsConnected = IsConnecting = false;
            CurrentZone = null;
            LastJoinedRoom = null;
        }

        // ===== called by the server stand-in =====

        /// <summary>Queues an event; parameters as name, value pairs.</summary>
        internal void Post(string type, params object[] nameValues)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            for (int i = 0; i + 1 < nameValues.Length; i += 2)
                parameters[(string)nameValues[i]] = nameValues[i + 1];
            events.Enqueue(new SFSEvent(type, parameters));
        }

        /// <summary>The server closed the connection.</summary>
        internal void Lost(string reason)
        {
            Close();
            Post(SFSEvent.CONNECTION_LOST, "reason", reason);
        }

        /// <summary>The server was reset: closed, with no event and nothing left queued.</summary>
        internal void Clear()
        {
            Close();
            events.Clear();
        }
    }
}
