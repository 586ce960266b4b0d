/*
 * Builds the request objects for the baccarat server extension commands and sends each through
 * SFS.CallExtension, passing the caller's onSuccess and onFailure straight through. Several
 * commands carry no parameters. Others carry only ids held in BaccaratUsserDetails and
 * UserStatics. The deal and social login requests also send caller-supplied values. Only
 * Dealhandler checks anything locally, against the limits that BaccaratUsserDetails.onMinSuccess
 * stores in backendData.
 */
using UnityEngine;
using Sfs2X.Entities.Data;
using System;
using Baccarat;

namespace Baccarat
{
    public class BaccaratHandlers : MonoBehaviour
    {
        /// <summary>
        /// Sends a deal request only when the combined bet is within the table limits. Out of
        /// range, it sends nothing and calls onFailure.
        /// </summary>
        public static void Dealhandler(double playerBet, double bankerBet, double tieBet, int userId, int clientId, int gameId,string userName, Action<SFSObject, Sfs2X.Entities.Room> onSuccess, Action<string> onFailure)
        {
            // Example: with minBet 10 and maxBet 5000, bets of 3000, 2500 and 0 total 5500 and
            // fail. Both limits are inclusive, so a total of exactly 10 or 5000 is sent.
            double total= playerBet + bankerBet + tieBet;
        Debug.Log(" *****************total**********************" + total);

            if(total < backendData.minBet  || total > backendData.maxBet)
            {
                Debug.Log("Yu CAnt Place Bet");
                onFailure("The play total must be between " + backendData.minBet + " and " + backendData.maxBet + ".");
                return;
            }

        // The three bets go as separate doubles alongside the ids, so the request carries the
        // split and not only the total.
        SFSObject data = new SFSObject();
        data.PutDouble("playerBet", playerBet);
        data.PutDouble("bankerBet", bankerBet);
        data.PutDouble("tieBet", tieBet);
        data.PutInt("userId", userId);
        data.PutInt("clientId", clientId);
        data.PutInt("gameId", gameId);
        data.PutUtfString("userName", userName);
        SFS.CallExtension("Deal", data, onSuccess, onFailure);


        }

        /// <summary>
        /// Carries no parameters; the command name alone selects the action.
        /// </summary>
        public static void UserLeavesRoomHandler( Action<SFSObject, Sfs2X.Entities.Room> onSuccess, Action<string> onFailure)
        {
            SFSObject data = new SFSObject();

            SFS.CallExtension("UserLeave", data, onSuccess, onFailure);
        }

        public static void BetInfoHandler(Action<SFSObject, Sfs2X.Entities.Room> onSuccess, Action<string> onFailure)
        {
            SFSObject data = new SFSObject();

            SFS.CallExtension("BetInfo", data, onSuccess, onFailure);
        }


        public static void GetUserDetailsHandler(string userName, Action<SFSObject, Sfs2X.Entities.Room> onSuccess, Action<string> onFailure)
        {
            SFSObject data = new SFSObject();
            // Only the client id from BaccaratUsserDetails goes into the request.
            data.PutInt("pclient_id", BaccaratUsserDetails._clientId);
            SFS.CallExtension("GetUserDetails", data, onSuccess, onFailure);
        }

        public static void BaccaratHistoryHandler( Action<SFSObject, Sfs2X.Entities.Room> onSuccess, Action<string> onFailure)
        {


            SFSObject data = new SFSObject();

            SFS.CallExtension("BaccaratHistory", data, onSuccess, onFailure);
        }

        public static void PurchaseHistoryHandler( Action<SFSObject, Sfs2X.Entities.Room> onSuccess, Action<string> onFailure)
        {
            SFSObject data = new SFSObject();
            // Sends the user id together with the fixed client id.
            data.PutInt("userId", UserStatics.userId.Value);
            data.PutInt("clientId", BaccaratUsserDetails._clientId);
            SFS.CallExtension("PurchaseHistory", data, onSuccess, onFailure);
        }
        public static void GetItemsHandler( Action<SFSObject, Sfs2X.Entities.Room> onSuccess, Action<string> onFailure)
        {
            SFSObject data = new SFSObject();
            data.PutInt("user_id", UserStatics.userId.Value);
            // The fixed category value limits the GetItems request to chip purchases.
            data.PutUtfString("category", "buy_chips");
            SFS.CallExtension("GetItems", data, onSuccess, onFailure);
        }



        //For SocialMedia Login
        public static void SocialMediaLoginHandler(string userName, string fname, string lname, string email, string registerfrom, Action<SFSObject, Sfs2X.Entities.Room> onSuccess, Action<string> onFailure)
        {
            SFSObject data = new SFSObject();
            data.PutInt("clientId", BaccaratUsserDetails._clientId);
            data.PutUtfString("userName", userName);
            data.PutUtfString("fname", fname);
            data.PutUtfString("lname", lname);
            data.PutUtfString("email", email);
            // The avatar address is built from the stored login id.
            data.PutUtfString("avtar", "https://graph.facebook.com/" + UserStatics.loginId.Value + "/picture?type=large");
            // The same device identifier is sent under both imei_num and deviceId.
            data.PutUtfString("imei_num", SystemInfo.deviceUniqueIdentifier);
            data.PutUtfString("deviceId", SystemInfo.deviceUniqueIdentifier);
           
            // Coordinates are sent as strings, taken from whatever GetPlayerLocation holds when
            // the login is sent.
            data.PutUtfString("latitute", GetPlayerLocation.playerLatitude.ToString());
            data.PutUtfString("longitute", GetPlayerLocation.playerLongitude.ToString());
            data.PutUtfString("registerfrom", registerfrom);
            data.PutUtfString("deviceType", SystemInfo.deviceType.ToString());
            data.PutUtfString("pbrowserType", "unity");
            SFS.CallExtension("SocialMediaLogin", data, onSuccess, onFailure);
        }


    }
}
