/*
 * Sends the player, banker and tie totals from BaccaratBets to the server through
 * BaccaratHandlers.BetPlacedhandler, and keeps the reply on GameUI and backendData. AutoBetCall
 * first locks the table UI, turning off coin input, the timestamp and the info panel and showing
 * the masks and red indicators, then does the same send as BetHandler. Both send only when
 * GameUI.modified is true and the total above zero, so an unchanged or empty bet makes no request.
 */
using UnityEngine;
using Sfs2X.Entities.Data;
using Sfs2X.Entities;

namespace BaccaratTimer {
    public class DealScript : MonoBehaviour
    {
        void Update()
        {

        }
        public void AutoBetCall()
        {
            if (PlayerPrefs.HasKey("sound"))
            {
                AudioPlayer.PlaySFX("generic-click");
            }
            GameUI._GameUIInstance.allowCoinInstance = false;
            GameUI._GameUIInstance.timeStamp = false;
            GameUI._GameUIInstance.infoPanelAllowed = false;
            GameUI._GameUIInstance.redInfo.SetActive(true);
            GameUI._GameUIInstance.redSound.SetActive(true);
            GameUI._GameUIInstance.InactiveObjects();
            GameUI._GameUIInstance.PlayerMask.SetActive(true);
            GameUI._GameUIInstance.BankerMask.SetActive(true);
            GameUI._GameUIInstance.TieMask.SetActive(true);
            GameUI._GameUIInstance._playerAmount = BaccaratBets.GetCategory(BetType.Player).TotalBet;
            GameUI._GameUIInstance._bankerAmount = BaccaratBets.GetCategory(BetType.banker).TotalBet;
            GameUI._GameUIInstance._tieAmount = BaccaratBets.GetCategory(BetType.Tie).TotalBet;
            // Balance is overwritten with GetTotalBet(), and that value alone decides the send.
            // For example, with modified true and a total of 0, nothing is sent even if a
            // per-category amount was read.
            GameUI.Balance = BaccaratBets.GetTotalBet();
            if (GameUI.modified == true && GameUI.Balance > 0)
            {

                BaccaratHandlers.BetPlacedhandler(GameUI._GameUIInstance._playerAmount, GameUI._GameUIInstance._bankerAmount, GameUI._GameUIInstance._tieAmount, UserStatics.userId.Value,
                    GameStatics.BaccaratTimer_Client_Id, GameStatics.BaccaratTimer_Id, UserStatics.username.Value, BetPlacedhandlerOnSuccess, BetPlacedhandlerOnFail);
            }
            // This log runs whether or not a request was made.
            Debug.Log("BetPlacedhandler Handler called");
        }

        public void BetHandler()
        {
            GameUI._GameUIInstance._playerAmount = BaccaratBets.GetCategory(BetType.Player).TotalBet;
            GameUI._GameUIInstance._bankerAmount = BaccaratBets.GetCategory(BetType.banker).TotalBet;
            GameUI._GameUIInstance._tieAmount = BaccaratBets.GetCategory(BetType.Tie).TotalBet;
            GameUI.Balance = BaccaratBets.GetTotalBet();
            if (GameUI.modified == true && GameUI.Balance > 0)
            {

                BaccaratHandlers.BetPlacedhandler(GameUI._GameUIInstance._playerAmount, GameUI._GameUIInstance._bankerAmount, GameUI._GameUIInstance._tieAmount, UserStatics.userId.Value,
                    GameStatics.BaccaratTimer_Client_Id, GameStatics.BaccaratTimer_Id, UserStatics.username.Value, BetPlacedhandlerOnSuccess, BetPlacedhandlerOnFail);
            }
        }
        /// <summary>
        /// The reply's "betStatus" boolean goes to GameUI.betStatus and its "message" string to
        /// backendData; nothing in this class reads them back.
        /// </summary>
        void BetPlacedhandlerOnSuccess(SFSObject dataObj, Room room)
        {
            GameUI._GameUIInstance.betStatus = dataObj.GetBool("betStatus");
            backendData.betPlacedhandler_message = dataObj.GetUtfString("message");
        }
        void LastGameWinHandlerFailure(string error)
        {
            Debug.Log("LastGameWinHandlerFailure-------------->" + error);
        }

        /// <summary>
        /// Failure only logs, and nothing here restores the UI state that AutoBetCall turned off.
        /// </summary>
        void BetPlacedhandlerOnFail(string error)
        {
            Debug.Log("BetPlacedhandlerOnFail-------------->" + error);
            Debug.Log(error);
        }


    }
}
