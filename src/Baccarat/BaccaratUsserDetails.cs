/*
 * Loads the signed-in user's profile and the table limits once the baccarat zone is joined, and
 * copies them into UserStatics, backendData, BaccaratBets and the GameUI texts. Start waits frame
 * by frame for the zone, sends the details and limits requests, and empties any chips left in the
 * three bet areas. The two replies are handled separately, each by its own callback.
 */
using UnityEngine;
using Baccarat;
using UnityEngine.UI;
using Sfs2X.Entities.Data;

namespace Baccarat
{
    public  class BaccaratUsserDetails : MonoBehaviour
    {

        /// <summary>
        /// Read by BaccaratHandlers as the client id for the user details, purchase history and
        /// social login requests.
        /// </summary>
        public static int _clientId = 1;
        public static int _gameId = 13;
        public static int _userId;

        // Use this for initialization
        // The requests wait until the game zone is joined: sent before, they would reach the
        // zone being left.
        System.Collections.IEnumerator Start() {

            // Checked once per frame until the current zone matches.
            while (SFS.currentZone != GameStatics.BaccaratZone)
                yield return null;
            // The user details response fills the profile and the balance (onSuccess).
            BaccaratHandlers.GetUserDetailsHandler(UserStatics.username.Value, onSuccess, null);
            _userId = UserStatics.userId.Value;

            BaccaratHandlers.BetInfoHandler(onMinSuccess,onMinFail);

            Baccarat.BaccaratBets.PlayerCategory.betStorage.Clear();
            Baccarat.BaccaratBets.bankerCategory.betStorage.Clear();
            Baccarat.BaccaratBets.TieCategory.betStorage.Clear();

             
            }

        void onSuccess(SFSObject dataObj, Sfs2X.Entities.Room room)
        {
            Debug.Log("--------------------------------------" + backendData.gameStatus);
                // A gameStatus of 1 shows the maintenance panel and stops, leaving the balance and
                // profile untouched.
                if(dataObj.GetInt("gameStatus")==1)
            {
                GameUI._GameUIInstance.maintenancePanel.SetActive(true);
                return;
            }

            // A false dbResult also leaves everything as it was, including the previous balance.
            if (!dataObj.GetBool("dbResult"))            {

                return;
            }

            backendData.dbResult = dataObj.GetBool("dbResult");

            UserStatics.avatarId.Value = dataObj.GetInt("user_avtar");

            UserStatics.realMoney.Value = dataObj.GetDouble("real_money");
            UserStatics.firstName.Value = dataObj.GetString("first_name");
            UserStatics.lastName.Value = dataObj.GetString("last_name");
            backendData.gameStatus = dataObj.GetInt("game_status");
            UserStatics.message.Value = dataObj.GetString("message");

            Debug.Log("--------------------------------------" + backendData.gameStatus);

            GameUI._GameUIInstance.playerBalance.text = UserStatics.realMoney.Value.ToString();
            // The same server balance seeds BaccaratBets, the balance text and GameUI.Balance, so
            // bets start from it.
            Baccarat.BaccaratBets.setPlayerBalance = UserStatics.realMoney.Value;

            GameUI._GameUIInstance.playerWin.text = "0";
            GameUI._GameUIInstance.playText.text = "0";
            GameUI.Balance = UserStatics.realMoney.Value;
        }

        /// <summary>
        /// Stores the limits that OnAddBet, OnDoubleBets and Dealhandler check; until this runs,
        /// both stay 0.
        /// </summary>
        public void onMinSuccess(SFSObject dataObj, Sfs2X.Entities.Room room)
        {
            backendData.minBet = dataObj.GetInt("minBet");
            backendData.maxBet = dataObj.GetInt("maxBet");

            GameUI._GameUIInstance.MinText.text = "MIN: " + backendData.minBet.ToString();
            GameUI._GameUIInstance.MaxText.text = "MAX: " + backendData.maxBet.ToString();

        }

        public void onMinFail(string error)
        {
            Debug.Log("Error " + error);
        }

        }
}
