// Replacement for the SmartFoxServer 2X client's Sfs2X.Core.SFSEvent: an event's type and parameters.
using System.Collections.Generic;

namespace Sfs2X.Core
{
    /// <summary>
    /// Parameters by type: CONNECTION success (bool), errorMessage; CONNECTION_LOST reason ("manual"
    /// after Disconnect()); LOGIN user, zone; LOGIN_ERROR errorMessage; LOGOUT zone; ROOM_JOIN room;
    /// ROOM_JOIN_ERROR errorMessage; USER_EXIT_ROOM room, user; ROOM_LEAVE_ERROR errorMessage;
    /// EXTENSION_RESPONSE cmd, params (SFSObject), room (null for the zone), requestId (0 for a push);
    /// EXTENSION_ERROR cmd, requestId, errorMessage; PUBLIC_MESSAGE sender (user name), message, room.
    /// </summary>
    public class SFSEvent
    {
        public const string CONNECTION = "connection";
        public const string CONNECTION_LOST = "connectionLost";
        public const string LOGIN = "login";
        public const string LOGIN_ERROR = "loginError";
        public const string LOGOUT = "logout";
        public const string ROOM_JOIN = "roomJoin";
        public const string ROOM_JOIN_ERROR = "roomJoinError";
        public const string USER_EXIT_ROOM = "userExitRoom";
        public const string ROOM_LEAVE_ERROR = "roomLeaveError";
        public const string EXTENSION_RESPONSE = "extensionResponse";
        public const string EXTENSION_ERROR = "extensionError";
        public const string PUBLIC_MESSAGE = "publicMessage";

        public SFSEvent(string type, Dictionary<string, object> parameters)
        {
            Type = type;
            Params = parameters;
        }

        public string Type { get; private set; }
        public Dictionary<string, object> Params { get; private set; }
    }
}
