/*
 * Thin static wrappers that pack request fields into an SFSObject and send them with
 * SFS.CallExtension under a fixed command name. The caller's success and failure callbacks are
 * passed through unchanged. Only BetPlacedhandler checks anything before sending.
 */
using System;
using UnityEngine;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;

namespace BaccaratTimer
{
    public class BaccaratHandlers : MonoBehaviour
    {
        /// <summary>
        /// Clears GameUI.modified before validating, so it is reset even for a rejected bet. A
        /// total outside minBet..maxBet returns without a request and without calling either
        /// callback: with minBet 100, stakes of 50, 0 and 0 are dropped silently.
        /// </summary>
        public static void BetPlacedhandler(double playerbet, double bankerbet, double tiebet, int userId, int clientId, int gameId, string userName, Action<SFSObject, Room> onSuccess, Action<string> onFailure)
        {
            GameUI.modified = false;
            double totalBet = playerbet + bankerbet + tiebet;

            if (totalBet < backendData.minBet || totalBet > backendData.maxBet)
            {
                Debug.Log("Yu CAnt Place Bet");
                return;
            }

            SFSObject dataObj = new SFSObject();
            dataObj.PutInt("userId", userId);
            dataObj.PutDouble("playerbet", playerbet);
            dataObj.PutDouble("bankerbet", bankerbet);
            dataObj.PutDouble("tiebet", tiebet);
            dataObj.PutInt("clientId", clientId);
            dataObj.PutInt("gameId", gameId);
            SFS.CallExtension("BetPlaced", dataObj, onSuccess, onFailure);
        }

        public static void LastGameWinHandler(int clientId, int gameId, Action<SFSObject, Room> onSuccess, Action<string> onFailure)
        {
            SFSObject dataObj = new SFSObject();
            dataObj.PutInt("gameId", gameId);
            dataObj.PutInt("clientId", clientId);
            SFS.CallExtension("LastGameWin", dataObj, onSuccess, onFailure);
        }

        /// <summary>
        /// Sends an empty payload; the command name alone identifies the request, as in
        /// BetInfoHandler.
        /// </summary>
        public static void UserLeavesRoomHandler(Action<SFSObject, Room> onSuccess, Action<string> onFailure)
        {
            SFSObject dataObj = new SFSObject();
            SFS.CallExtension("UserLeave", dataObj, onSuccess, onFailure);
        }

        public static void BetInfoHandler(Action<SFSObject, Room> onSuccess, Action<string> onFailure)
        {
            SFSObject dataObj = new SFSObject();
            SFS.CallExtension("BetInfo", dataObj, onSuccess, onFailure);
        }

        public static void GetCurrentSessionInfoHandler(int clientId, int gameId, Action<SFSObject, Room> onSuccess, Action<string> onFailure)
        {
            SFSObject dataObj = new SFSObject();
            dataObj.PutInt("gameId", gameId);
            SFS.CallExtension("GetCurrentSessionInfo", dataObj, onSuccess, onFailure);
        }

        public static void GetUserDetailsHandler(string userName, int pclient_id, Action<SFSObject, Room> onSuccess, Action<string> onFailure)
        {
            SFSObject dataObj = new SFSObject();
            dataObj.PutUtfString("userName", userName);
            dataObj.PutInt("pclient_id", pclient_id);
            SFS.CallExtension("GetUserDetails", dataObj, onSuccess, onFailure);
        }

        /// <summary>
        /// Also sends the signed-in user id from UserStatics, whose Value must be set by then.
        /// </summary>
        public static void BaccaratHistoryHandler(int clientId, int gameId, Action<SFSObject, Room> onSuccess, Action<string> onFailure)
        {
            SFSObject dataObj = new SFSObject();
            dataObj.PutInt("gameId", gameId);
            dataObj.PutInt("clientId", clientId);
            dataObj.PutInt("userId", UserStatics.userId.Value);
            SFS.CallExtension("BaccaratHistory", dataObj, onSuccess, onFailure);
        }
    }
}
