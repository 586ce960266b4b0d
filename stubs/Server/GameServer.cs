// Stand-in for the game's server (SmartFoxServer zones, rooms and the game's extensions) and its web services, in process; the operator answers.
using System;
using System.Collections.Generic;
using System.Linq;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;

namespace Server
{
    /// <summary>
    /// Connection, zone login, room join/leave and logout are answered here at once. Extension
    /// and web requests are printed and answered with what the operator (the host's input, the
    /// tests) queued: at once if queued, else when queued later.
    /// </summary>
    public static class GameServer
    {
        class Session
        {
            public string User;
            public string Zone;
            public Room Room;
        }

        class Request
        {
            public SmartFox Client;
            public int Id;
            public string Cmd;
            public Room Room;
        }

        class Answer
        {
            public SFSObject Data;
            public string Error;
        }

        class WebRequest
        {
            public string Url;
            public Action<string, string> Done;
        }

        static readonly HashSet<SmartFox> clients = new HashSet<SmartFox>();
        static readonly Dictionary<SmartFox, Session> sessions = new Dictionary<SmartFox, Session>();
        static readonly Dictionary<string, Room> rooms = new Dictionary<string, Room>();
        static readonly List<Request> pending = new List<Request>();
        static readonly Dictionary<string, Queue<Answer>> answers = new Dictionary<string, Queue<Answer>>();
        static readonly List<KeyValuePair<string, string>> webAnswers = new List<KeyValuePair<string, string>>();
        static readonly List<WebRequest> webPending = new List<WebRequest>();
        static int guests;

        /// <summary>The game's own address (host[:port]): GAME_SERVER, else this machine.</summary>
        public static string Address
        {
            get { return Environment.GetEnvironmentVariable("GAME_SERVER") ?? "127.0.0.1"; }
        }

        /// <summary>Every extension request received since the last Reset, in order (Room null for the zone).</summary>
        public static readonly List<(string Cmd, SFSObject Params, Room Room)> Requests = new List<(string Cmd, SFSObject Params, Room Room)>();

        /// <summary>Every zone login received since the last Reset.</summary>
        public static readonly List<(string User, string Password, string Zone)> Logins = new List<(string User, string Password, string Zone)>();

        // ===== operator =====

        /// <summary>Answers the oldest waiting request CMD with data, or the next one to come.</summary>
        public static void Reply(string cmd, SFSObject data)
        {
            Enqueue(cmd, new Answer { Data = data ?? new SFSObject() });
        }

        /// <summary>The next request WHAT (an extension command, or "connect", "login", "join") fails with text.</summary>
        public static void Fail(string what, string text)
        {
            Enqueue(what, new Answer { Error = text });
        }

        /// <summary>Sends extension message CMD to every logged-in client now, from its room (or zone).</summary>
        public static void Push(string cmd, SFSObject data)
        {
            foreach (KeyValuePair<SmartFox, Session> s in sessions.Where(s => s.Value.Zone != null))
                s.Key.Post(SFSEvent.EXTENSION_RESPONSE, "cmd", cmd, "params", data ?? new SFSObject(), "room", s.Value.Room, "requestId", 0);
        }

        /// <summary>Closes every connection; the clients get a connection-lost event.</summary>
        public static void Drop()
        {
            foreach (SmartFox client in sessions.Keys.ToList())
                client.Lost("Connection lost: the server closed the connection");
            sessions.Clear();
            pending.Clear();
        }

        /// <summary>Forgets everything: connections (closed with no event), rooms, queued answers, waiting and recorded requests.</summary>
        public static void Reset()
        {
            foreach (SmartFox client in clients)
                client.Clear();
            clients.Clear();
            sessions.Clear();
            rooms.Clear();
            pending.Clear();
            answers.Clear();
            webAnswers.Clear();
            webPending.Clear();
            Requests.Clear();
            WebRequests.Clear();
            Logins.Clear();
            guests = 0;
        }

        static void Enqueue(string what, Answer answer)
        {
            Request waiting = pending.FirstOrDefault(r => r.Cmd == what);
            if (waiting != null)
            {
                pending.Remove(waiting);
                Send(waiting, answer);
                return;
            }
            Queue<Answer> queue;
            if (!answers.TryGetValue(what, out queue))
                answers[what] = queue = new Queue<Answer>();
            queue.Enqueue(answer);
        }

        static Answer Take(string what)
        {
            Queue<Answer> queue;
            return answers.TryGetValue(what, out queue) && queue.Count > 0 ? queue.Dequeue() : null;
        }

        static string TakeError(string what)
        {
            Answer answer = Take(what);
            return answer == null ? null : answer.Error;
        }

        static void Send(Request r, Answer answer)
        {
            if (answer.Error != null)
                r.Client.Post(SFSEvent.EXTENSION_ERROR, "cmd", r.Cmd, "requestId", r.Id, "errorMessage", answer.Error);
            else
                r.Client.Post(SFSEvent.EXTENSION_RESPONSE, "cmd", r.Cmd, "params", answer.Data, "room", r.Room, "requestId", r.Id);
        }

        // ===== SmartFox client side =====

        static Session Find(SmartFox client)
        {
            Session s;
            sessions.TryGetValue(client, out s);
            return s;
        }

        internal static void Connect(SmartFox client, string host, int port)
        {
            Console.WriteLine("server <- connect " + host + ":" + port);
            clients.Add(client);
            string error = TakeError("connect");
            if (error != null)
            {
                client.Post(SFSEvent.CONNECTION, "success", false, "errorMessage", error);
                return;
            }
            sessions[client] = new Session();
            client.Post(SFSEvent.CONNECTION, "success", true);
        }

        internal static void Disconnect(SmartFox client)
        {
            Console.WriteLine("server <- disconnect");
            clients.Remove(client);
            sessions.Remove(client);
            pending.RemoveAll(r => r.Client == client);
        }

        internal static void Login(SmartFox client, string userName, string password, string zoneName)
        {
            Session s = Find(client);
            if (s == null)
                return;
            Console.WriteLine("server <- login " + userName + " zone " + zoneName);
            Logins.Add((userName, password, zoneName));
            string error = TakeError("login") ?? (s.Zone != null ? "Already logged in to zone " + s.Zone : null);
            if (error != null)
            {
                client.Post(SFSEvent.LOGIN_ERROR, "errorMessage", error);
                return;
            }
            s.User = string.IsNullOrEmpty(userName) ? "Guest#" + ++guests : userName;
            s.Zone = zoneName;
            client.Post(SFSEvent.LOGIN, "user", s.User, "zone", s.Zone);
        }

        internal static void Logout(SmartFox client)
        {
            Session s = Find(client);
            if (s == null)
                return;
            Console.WriteLine("server <- logout (zone " + s.Zone + ")");
            string zone = s.Zone;
            s.Zone = null;
            s.Room = null;
            client.Post(SFSEvent.LOGOUT, "zone", zone);
        }

        internal static void Join(SmartFox client, string roomName)
        {
            Session s = Find(client);
            if (s == null)
                return;
            Console.WriteLine("server <- join " + roomName + " (zone " + s.Zone + ")");
            string error = TakeError("join") ?? (s.Zone == null ? "Not logged in" : null);
            if (error != null)
            {
                client.Post(SFSEvent.ROOM_JOIN_ERROR, "errorMessage", error);
                return;
            }
            Room room;
            if (!rooms.TryGetValue(roomName, out room))
                rooms[roomName] = room = new Room(rooms.Count + 1, roomName);
            s.Room = room;
            client.Post(SFSEvent.ROOM_JOIN, "room", room);
        }

        internal static void Leave(SmartFox client, Room room)
        {
            Session s = Find(client);
            if (s == null)
                return;
            Console.WriteLine("server <- leave " + (room == null ? "(no room)" : room.Name));
            if (room == null || s.Room != room)
            {
                client.Post(SFSEvent.ROOM_LEAVE_ERROR, "errorMessage", "Not in room " + (room == null ? "" : room.Name));
                return;
            }
            s.Room = null;
            client.Post(SFSEvent.USER_EXIT_ROOM, "room", room, "user", s.User);
        }

        internal static void Extension(SmartFox client, int id, string cmd, SFSObject parameters, Room room)
        {
            Session s = Find(client);
            if (s == null)
                return;
            Console.WriteLine("server <- " + cmd + " " + parameters.ToJson() + (room != null ? " (room " + room.Name + ")" : " (zone " + s.Zone + ")"));
            Requests.Add((cmd, parameters, room));
            Request request = new Request { Client = client, Id = id, Cmd = cmd, Room = room };
            if (s.Zone == null)
            {
                Send(request, new Answer { Error = "Not logged in" });
                return;
            }
            Answer answer = Take(cmd);
            if (answer != null)
                Send(request, answer);
            else
                pending.Add(request);
        }

        internal static void PublicMessage(SmartFox client, string message, Room room)
        {
            Session sender = Find(client);
            if (sender == null)
                return;
            Console.WriteLine("server <- public message " + message + " (room " + (room == null ? "none" : room.Name) + ")");
            if (room == null || sender.Room != room)
                return;
            foreach (KeyValuePair<SmartFox, Session> s in sessions.Where(s => s.Value.Room == room))
                s.Key.Post(SFSEvent.PUBLIC_MESSAGE, "sender", sender.User, "message", message, "room", room);
        }

        // ===== web services =====

        /// <summary>
        /// A web request (form null for a GET): done(error, text), error null on success. Answered
        /// with the first queued answer whose URL part the URL contains; with none queued, a URL to
        /// another host than Address gets an empty answer at once, one to Address waits.
        /// </summary>
        /// <summary>Every web request received: the URL, then the form if any.</summary>
        public static readonly List<string> WebRequests = new List<string>();

        public static void Web(string url, string form, Action<string, string> done)
        {
            Console.WriteLine("web <- " + url + (form == null ? "" : " " + form));
            WebRequests.Add(url + (form == null ? "" : " " + form));
            int i = webAnswers.FindIndex(a => url.Contains(a.Key));
            if (i >= 0)
            {
                string body = webAnswers[i].Value;
                webAnswers.RemoveAt(i);
                AnswerWeb(done, body);
            }
            else if (!IsOwn(url))
                done(null, "");
            else
                webPending.Add(new WebRequest { Url = url, Done = done });
        }

        /// <summary>Answers the oldest waiting web request whose URL contains urlPart, or the next one; a body "!text" is an HTTP error.</summary>
        public static void QueueWeb(string urlPart, string body)
        {
            WebRequest waiting = webPending.FirstOrDefault(w => w.Url.Contains(urlPart));
            if (waiting == null)
            {
                webAnswers.Add(new KeyValuePair<string, string>(urlPart, body));
                return;
            }
            webPending.Remove(waiting);
            AnswerWeb(waiting.Done, body);
        }

        static void AnswerWeb(Action<string, string> done, string body)
        {
            if (body != null && body.StartsWith("!"))
                done(body.Substring(1), null);
            else
                done(null, body ?? "");
        }

        static bool IsOwn(string url)
        {
            Uri uri, own;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || !Uri.TryCreate("http://" + Address, UriKind.Absolute, out own))
                return false;
            return string.Equals(uri.Host, own.Host, StringComparison.OrdinalIgnoreCase);
        }
    }
}
