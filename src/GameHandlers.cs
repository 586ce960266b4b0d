/*
 * Static request builders for the game server. Each method packs its arguments into an SFSObject
 * under the key names its server command uses, often together with values read from UserStatics,
 * DeviceDetails, SystemInfo or GameStatics. It then hands the object to SFS.CallExtension, passing
 * the caller's success and failure callbacks through unchanged. Requests are grouped into nested
 * classes for authentication, user profile and balance, lobby and gameplay. No method here waits
 * for or inspects a reply; results reach callers only through the callbacks. Some calls pass
 * SFS.currentRoom and others use the overload without a room argument.
 */
using System;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using Sfs2X.Entities;
using UnityEngine;

public class GameHandlers
{
    /// <summary>
    /// Ready-made callbacks matching the extension signatures, for callers that only want the
    /// outcome written to the log.
    /// </summary>
    public static void LogSuccess(SFSObject dataObj, Sfs2X.Entities.Room room)
    {
        Debug.Log("Success!");
    }

    public static void LogFailure(string error)
    {
        Debug.Log("Failed! Error : " + error);
    }



    public class Auth
    {
        // login hanlders

        public static void FBLogin(string username, string firstName, string lastName,
                                   string email, string avatarUrl, Action<SFSObject, Sfs2X.Entities.Room> onSuccess, Action<string> onFailure)
        {
            // Facebook login goes through the shared builder with mode "facebook"; guest login
            // differs only in the arguments it supplies.
            SocialLogin(username, firstName, lastName, email, avatarUrl, "facebook", onSuccess, onFailure);
        }

        public static void GuestLogin(Action<SFSObject, Sfs2X.Entities.Room> onSuccess, Action<string> onFailure)
        {
            // A guest sends the device's unique identifier as username and the device name as
            // first name, so repeated guest logins from one device send the same username; last
            // name, email and avatar go empty.
            SocialLogin(SystemInfo.deviceUniqueIdentifier, SystemInfo.deviceName, string.Empty, string.Empty, string.Empty, "guest", onSuccess, onFailure);
        }
        static void SocialLogin(string username, string firstName, string lastName,
                                  string email, string avatarUrl, string mode,
                                  Action<SFSObject, Sfs2X.Entities.Room> onSuccess, Action<string> onFailure)

        {
            // Keys are sent exactly as spelled here, including "avtar" and "registerfrom";
            // renaming one changes the payload the server receives.
            var data = new SFSObject();
            data.PutUtfString("userName", username);
            data.PutUtfString("fname", firstName);
            data.PutUtfString("lname", lastName);
            data.PutUtfString("email", email);
            data.PutUtfString("avtar", avatarUrl);
            data.PutUtfString("ipAddress", DeviceDetails.DeviceIP);
            data.PutUtfString("registerfrom", mode);
            data.PutUtfString("deviceType", DeviceDetails.DeviceType);
            data.PutUtfString("browserType", "unity");

            SFS.CallExtension("SocialMediaLogin", data, SFS.currentRoom, onSuccess, onFailure);
        }
        //--------------------------------------------------//     
        public static void SocialMediaLoginHandler(string userName, string fname, string lname, string email,
                                                  string registerfrom, Action<SFSObject, Sfs2X.Entities.Room> onSuccess, Action<string> onFailure)
        {
            // Sends the same "SocialMediaLogin" command as SocialLogin but with a different key
            // set. It adds the client id, device ids and coordinates, and builds the avatar URL
            // from UserStatics.loginId rather than a parameter. It uses "pbrowserType" instead of
            // "browserType" and calls the overload without a room.
            var data = new SFSObject();
            data.PutInt("clientId", GameStatics.PermanentClientId);
            data.PutUtfString("userName", userName);
            data.PutUtfString("fname", fname);
            data.PutUtfString("lname", lname);
            data.PutUtfString("email", email);
            data.PutUtfString("avtar", "https://graph.facebook.com/" + UserStatics.loginId.Value + "/picture?type=large");
            data.PutUtfString("imei_num", SystemInfo.deviceUniqueIdentifier);
            data.PutUtfString("deviceId", SystemInfo.deviceUniqueIdentifier);
            // Invariant culture keeps a dot as the decimal separator, so a latitude of 26.9124 is
            // sent as "26.9124" even where the device locale would write "26,9124".
            data.PutUtfString("latitute", GetPlayerLocation.playerLatitude.ToString(System.Globalization.CultureInfo.InvariantCulture));
            data.PutUtfString("longitute", GetPlayerLocation.playerLongitude.ToString(System.Globalization.CultureInfo.InvariantCulture));
            data.PutUtfString("registerfrom", registerfrom);
            data.PutUtfString("deviceType", SystemInfo.deviceType.ToString());
            data.PutUtfString("pbrowserType", "unity");
            SFS.CallExtension("SocialMediaLogin", data, onSuccess, onFailure);
        }

        public static void Login(string username, string password, Action<SFSObject, Sfs2X.Entities.Room> onSuccess, Action<string> onFailure)
        {
            // Besides the credentials, the payload carries the permanent client id from
            // GameStatics and the fixed flags "stopOldVersion" = "Yes" and "isDisconnected" =
            // false.
            var data = new SFSObject();
            data.PutUtfString("userName", username);
            data.PutUtfString("password", password);
            data.PutUtfString("pdevice_type", DeviceDetails.DeviceType);
            data.PutUtfString("pbrowser_type", "unity");
            data.PutUtfString("stopOldVersion", "Yes");
            data.PutInt("clientId", GameStatics.PermanentClientId);
            data.PutBool("isDisconnected", false);
            SFS.CallExtension("Login", data, SFS.currentRoom, onSuccess, onFailure);
        }

        public static void Logout(Action<SFSObject, Sfs2X.Entities.Room> onSuccess, Action<string> onFailure)
        {
            // The user is identified only by whatever UserStatics.username holds at call time.
            var data = new SFSObject();
            data.PutUtfString("userName", UserStatics.username.Value);

            SFS.CallExtension("Logout", data, SFS.currentRoom, onSuccess, onFailure);
        }

        public static void Signup(string username, string password, string emailid, Action<SFSObject, Sfs2X.Entities.Room> onSuccess, Action<string> onFailure)
        {
            // Key casing differs per command: "username" here, "userName" for login and
            // "user_name" for mobile sign-up, so each key must stay as its own command reads it.
            var data = new SFSObject();
            data.PutUtfString("username", username);
            data.PutUtfString("password", password);
            data.PutUtfString("emailId", emailid);

            SFS.CallExtension("EmailSignUpNew", data, SFS.currentRoom, onSuccess, onFailure);
        }

        public static void MobileSignup(string username, string password, int country_code, string mobile_no, string pin, Action<SFSObject, Sfs2X.Entities.Room> onSuccess, Action<string> onFailure)
        {
            var data = new SFSObject();

            data.PutUtfString("user_name", username);
            data.PutUtfString("password", password);
            // The country code goes as an int while the mobile number stays a string, so leading
            // zeros in the number are preserved.
            data.PutInt("country_code", country_code);
            data.PutUtfString("mobile_no", mobile_no);
            data.PutUtfString("pin", pin);

            SFS.CallExtension("MobileSignUpNew", data, SFS.currentRoom, onSuccess, onFailure);
        }


        public static void ErrorHandlingRequest(string methodname, string classname, string error, Action<SFSObject, Sfs2X.Entities.Room> onSuccess, Action<string> onFailure)
        {
            // The id, type, table and session fields are sent empty; only method, class, error
            // text, the fixed source "unity" and the timestamp carry information.
            var data = new SFSObject();
            data.PutUtfString("log_id", string.Empty);
            data.PutUtfString("log_type", string.Empty);
            data.PutUtfString("table_id", string.Empty);
            data.PutUtfString("method_name", methodname);
            data.PutUtfString("class_name", classname);
            data.PutUtfString("source_type", "unity");
            data.PutUtfString("error_log", error);
            data.PutUtfString("seesion_id", string.Empty);
            // DateTime.Now.ToString() uses the device's local time zone and current culture, so
            // the timestamp format varies between devices.
            data.PutUtfString("log_date", System.DateTime.Now.ToString());

            SFS.CallExtension("StoreDBErrorHandler", data, SFS.currentRoom, onSuccess, onFailure);
        }

        public static void SignUpCancel(int userId, Action<SFSObject, Sfs2X.Entities.Room> onSuccess, Action<string> onFailure)
        {
            SFSObject dataObj = new SFSObject();
            dataObj.PutInt("userId", userId);
            SFS.CallExtension("SignUpCancel", dataObj, SFS.currentRoom, onSuccess, onFailure);
            // The stored cancel id is reset right after the request is dispatched, before any
            // reply, so it reads 0 even if the server call later fails.
            UserStatics.signUpCancelId.Value = 0;
            Debug.Log("id" + UserStatics.signUpCancelId.Value);
        }

        public static void RoomJoinBlackJack(Action<SFSObject, Sfs2X.Entities.Room> onSuccess, Action<string> onFailure)
        {
            SFSObject dataObj = new SFSObject();
            // Asks for a blackjack room with an empty payload; the room details reach the caller
            // only through onSuccess.
            SFS.CallExtension("GetRoomForBJ", dataObj, SFS.currentRoom, onSuccess, onFailure);
        }
    }

    public class User
    {
        public static void GetUserDetails(Action<SFSObject, Sfs2X.Entities.Room> onSuccess, Action<string> onFailure)
        {
            SFSObject dataObj = new SFSObject();
            SFS.CallExtension("GetUserDetails", dataObj, SFS.currentRoom, onSuccess, onFailure);

        }

        public static void ChangePassword(string oldPass, string newPass, Action<SFSObject, Sfs2X.Entities.Room> onSuccess, Action<string> onFailure)
        {
            SFSObject dataObj = new SFSObject();
            // The user id comes from UserStatics rather than a parameter, so it has to be set
            // before this is called.
            dataObj.PutInt("userId", UserStatics.userId.Value);
            dataObj.PutUtfString("oldPassword", oldPass);
            dataObj.PutUtfString("newPassword", newPass);
            SFS.CallExtension("PasswordUpdate", dataObj, SFS.currentRoom, onSuccess, onFailure);
            Debug.Log(SFS.currentRoom.Name);
        }

        /// <summary>
        /// EditProfileInfo and UpdateProfile send the same command and keys; this one takes the
        /// username from UserStatics, while UpdateProfile takes it from the caller.
        /// </summary>
        public static void EditProfileInfo(int avatarId, Action<SFSObject, Sfs2X.Entities.Room> onSuccess, Action<string> onFailure)
        {
            SFSObject dataObj = new SFSObject();
            dataObj.PutInt("userId", UserStatics.userId.Value);
            dataObj.PutUtfString("userName", UserStatics.username.Value);
            dataObj.PutInt("avtarId", avatarId);
            SFS.CallExtension("EditProfileInfo", dataObj, onSuccess, onFailure);
        }

        public static void UpdateProfile(string username, int avatarId, Action<SFSObject, Sfs2X.Entities.Room> onSuccess, Action<string> onFailure)
        {
            SFSObject dataObj = new SFSObject();
            dataObj.PutInt("userId", UserStatics.userId.Value);
            dataObj.PutUtfString("userName", username);
            dataObj.PutInt("avtarId", avatarId);
            SFS.CallExtension("EditProfileInfo", dataObj, onSuccess, onFailure);
        }

        /// <summary>
        /// Bet, win and bonus amounts go as doubles in one request under the stored user id,
        /// without the current room.
        /// </summary>
        public static void UpdateAmount(double betAmt, double winAmt, double bonusAmt, Action<SFSObject, Sfs2X.Entities.Room> onSuccess, Action<string> onFailure)
        {
            SFSObject dataObj = new SFSObject();
            dataObj.PutInt("userId", UserStatics.userId.Value);
            dataObj.PutDouble("betAmount", betAmt);
            dataObj.PutDouble("winAmount", winAmt);
            dataObj.PutDouble("bonusAmount", bonusAmt);
            SFS.CallExtension("UpdateAmount", dataObj, onSuccess, onFailure);
        }

        public static void GetBonus(Action<SFSObject, Sfs2X.Entities.Room> onSuccess, Action<string> onFailure)
        {
            SFSObject dataObj = new SFSObject();
            dataObj.PutInt("userId", UserStatics.userId.Value);
            SFS.CallExtension("GetBonus", dataObj, onSuccess, onFailure);
        }
    }

    public class Lobby
    {
        public static void GetAllGames(Action<SFSObject, Sfs2X.Entities.Room> onSuccess, Action<string> onFailure)
        {
            SFSObject dataObj = new SFSObject();
            // Sends an empty payload with the current room.
            SFS.CallExtension("GetAllGames", dataObj, SFS.currentRoom, onSuccess, onFailure);
        }
    }

    public class Gameplay
    {
        /// <summary>
        /// The constant doubles as the extension command name used below.
        /// </summary>
        public const string CurrentGameSessionId = "CurrentGameSessionId";

        public static void GetCurrentGameSessionId(int gameId, Action<SFSObject, Sfs2X.Entities.Room> onSuccess, Action<string> onFailure)
        {
            SFSObject dataObj = new SFSObject();
            dataObj.PutInt("gameId", gameId);
            SFS.CallExtension(CurrentGameSessionId, dataObj, SFS.currentRoom, onSuccess, onFailure);
        }

        /// <summary>
        /// Public string constants whose values equal their own names.
        /// </summary>
        public const string WaitStatus = "WaitStatus";
        public const string WinningNumber = "WinningNumber";
        public const string Winner = "Winner";
        public const string Refund = "Refund";
        public static void LastTenWinNumbers(int gameId, Action<SFSObject, Sfs2X.Entities.Room> onSuccess, Action<string> onFailure)
        {
            SFSObject dataObj = new SFSObject();
            dataObj.PutInt("gameId", gameId);
            SFS.CallExtension("LastTenWinNumbers", dataObj, SFS.currentRoom, onSuccess, onFailure);
        }

        public static void InsertPlayerBettingData(int gameId, int sessionId, List<string> betNumber, List<double> betAmount, string bets, string singleBets, string doubleBets,
                                                string tripleBets, double totalBetAmt, bool final, bool changed, Action<SFSObject, Sfs2X.Entities.Room> onSuccess, Action<string> onFailure)
        {
            var betNumberArray = betNumber.ToArray();
            var betAmountArray = betAmount.ToArray();
            Debug.Log("betStatus : " + changed);
            // When changed is false the method returns without contacting the server, and neither
            // callback runs.
            if (!changed)
            {
                Debug.Log("no change!!");
                return;
            }
            // Only the user id, session id and the two arrays go into the payload; gameId, the bet
            // strings, the total and the final flag are not sent.
            SFSObject dataObj = new SFSObject();
            dataObj.PutInt("userId", UserStatics.userId.Value);
            dataObj.PutInt("sessionId", sessionId);
            dataObj.PutUtfStringArray("betsNumber", betNumberArray);
            dataObj.PutDoubleArray("bets", betAmountArray);
            SFS.CallExtension("InsertPlayerBettingData", dataObj, SFS.currentRoom, onSuccess, onFailure);
        }


        public static void GetLastTenBets(int gameId, Action<SFSObject, Sfs2X.Entities.Room> onSuccess, Action<string> onFailure)
        {
            SFSObject dataObj = new SFSObject();
            // The payload holds only the stored user id; the gameId parameter is not included.
            dataObj.PutInt("userId", UserStatics.userId.Value);
            SFS.CallExtension("GetLastTenBets", dataObj, SFS.currentRoom, onSuccess, onFailure);
        }
    }

}
