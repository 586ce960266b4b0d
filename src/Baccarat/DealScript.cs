/*
 * Handles the Deal button. Once betting is open and a coin sits on the player, banker or tie area,
 * it locks the table, reads the per-area totals, and sends them with the user and game ids through
 * BaccaratHandlers.Dealhandler. DealOnSuccess copies the reply into backendData and splits the
 * comma-separated card lists into GameUI arrays. Only when player cards, banker cards and the
 * winner are all present does it start the card animation, then save and clear the bets.
 * DealOnFail undoes the lock and shows the error in the alert panel.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Sfs2X.Entities.Data;
using Sfs2X.Entities;
using System;
namespace Baccarat
{
    public class DealScript : MonoBehaviour, IPointerClickHandler
    {
        public void OnPointerClick(PointerEventData pointerEventData)
        {

            // timeStamp gates dealing: it is cleared when a deal is sent, and DealOnFail sets it
            // again.
            if (GameUI._GameUIInstance.timeStamp)
            {
                if (!PlayerPrefs.HasKey("sound"))
                {
                    AudioPlayer.PlaySFX("generic-click", 0);

                }

                // The coin check counts placed coin objects under the three parents, not bet
                // amounts; a single child under any parent is enough.
                if (GameUI._GameUIInstance.executeDeal && (GameUI._GameUIInstance.playerCoinParent.transform.childCount > 0 || GameUI._GameUIInstance.bankerCoinParent.transform.childCount > 0 || GameUI._GameUIInstance.tieCoinParent.transform.childCount > 0))
                {
                    // These flags are cleared before the request, so further clicks can neither
                    // add coins nor send a second deal while the reply is pending.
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
                    // Balance takes the total bet, which later fills playObjectText.
                    GameUI.Balance = BaccaratBets.GetTotalBet();
                    // The request carries the three totals plus user, client and game ids; the
                    // reply arrives at DealOnSuccess or DealOnFail.
                    BaccaratHandlers.Dealhandler(GameUI._GameUIInstance._playerAmount, GameUI._GameUIInstance._bankerAmount, GameUI._GameUIInstance._tieAmount, UserStatics.userId.Value, BaccaratUsserDetails._clientId, BaccaratUsserDetails._gameId, UserStatics.username.Value, DealOnSuccess, DealOnFail);
                    Debug.Log("Deal Handler called");

                }
                else
                {
                    Debug.Log("Execution of deal script is not allowed");
                }
            }
        }

        void DealOnSuccess(SFSObject dataObj, Sfs2X.Entities.Room room)
        {


            GameUI._GameUIInstance.betStatus = dataObj.GetBool("betStatus");



            // The card lists arrive as comma-separated strings, while the score arrays are read
            // per card: anim shows playerScore[i] after placing player card i.
            backendData.playerCardIndex = dataObj.GetUtfString("playerCardIndex");
            backendData.bankerCardIndex = dataObj.GetUtfString("bankerCardIndex");
            backendData.playerScore = dataObj.GetIntArray("playerScore");
            backendData.bankerScore = dataObj.GetIntArray("bankerScore");
            backendData.gameWin = dataObj.GetUtfString("gameWin");
            backendData.winamount = dataObj.GetDouble("winamount");
            backendData.amount = dataObj.GetDouble("amount");
            backendData.winner = dataObj.GetUtfStringArray("winner");
            GameUI._GameUIInstance.betStatus = dataObj.GetBool("betStatus");



            // If any required field is empty, the deal has failed: the method returns before the
            // animation, so bets are neither saved nor cleared, and the table opens again.
            if (!String.IsNullOrEmpty(backendData.playerCardIndex))
            {
                // For example, "12,3" gives PlayerCardIndex {"12","3"} and a count of 2, so anim
                // deals two player cards, and each entry is later parsed as a sprite index.
                GameUI.PlayerCardIndex = backendData.playerCardIndex.Split(',');
                GameUI.PlayerCardIndexCOunt = GameUI.PlayerCardIndex.Length;
                for (int i = 0; i < GameUI.PlayerCardIndex.Length; i++)
                {
                    Debug.Log("GameUI._GameUIInstance.PlayerCardIndex0  " + GameUI.PlayerCardIndex[i]);
                }

            }
            else
            {
                Debug.Log(" backendData.playerCardIndex => " + backendData.playerCardIndex);
                DealOnFail("The deal failed, please try again.");
                return;
            }
            if (!String.IsNullOrEmpty(backendData.bankerCardIndex))
            {
                GameUI.BankerCardIndex = backendData.bankerCardIndex.Split(',');
                GameUI.BankerCardIndexCOunt = GameUI.BankerCardIndex.Length;
                for (int i = 0; i < GameUI.BankerCardIndex.Length; i++)
                {

                    Debug.Log("GameUI._GameUIInstance.BankerCardIndex0  " + GameUI.BankerCardIndex[i]);
                }

            }
            else
            {
                Debug.Log("backendData.bankerCardIndex = > " + backendData.bankerCardIndex);
                DealOnFail("The deal failed, please try again.");
                return;
            }

            if (!String.IsNullOrEmpty(backendData.gameWin))
            {
                // A non-empty winner string is required.
                GameUI._GameUIInstance.winnerName = backendData.gameWin;
            }
            else
            {
                Debug.Log("backendData.gameWin = > " + backendData.gameWin);
                DealOnFail("The deal failed, please try again.");
                return;
            }


            Debug.Log("GameUI._GameUIInstance.winnerName -> " + GameUI._GameUIInstance.winnerName + " = backendData.gameWin - > " + backendData.gameWin);
            Debug.Log("GameUI._GameUIInstance.winnerName " + GameUI._GameUIInstance.winnerName);
            Debug.Log("GameUI._GameUIInstance.playerWin.text - > " + GameUI._GameUIInstance.playerWin.text);
            // The win and play texts are set before the animation starts, so they are ready when
            // the winner is declared.
            GameUI._GameUIInstance.winObjectText.text = backendData.winamount.ToString();
            GameUI._GameUIInstance.playObjectText.text = GameUI.Balance.ToString();

            // The animation starts first, reading the GameUI arrays and backendData that are
            // already filled. Bets are saved before they are cleared so that the saved copy holds
            // this round's stakes.
            CardAnimPositions._card.allocateCard();
            BaccaratBets.SaveLastBets();
            BaccaratBets.ClearAllBets();

        }

        /// <summary>
        /// No deal took place: the chips stay on the table, which is open for betting again.
        /// </summary>
        void DealOnFail(string error)
        {
            Debug.Log(error);
            // These lines restore the flags and indicators that OnPointerClick changed, letting
            // the player add coins and press Deal again.
            GameUI._GameUIInstance.allowCoinInstance = true;
            GameUI._GameUIInstance.timeStamp = true;
            GameUI._GameUIInstance.infoPanelAllowed = true;
            GameUI._GameUIInstance.redInfo.SetActive(false);
            GameUI._GameUIInstance.redSound.SetActive(false);
            // The masks and objects hidden for the deal are switched back.
            GameUI._GameUIInstance.setMaskDisable();
            GameUI._GameUIInstance.ActivateObjects();
            GameUI._GameUIInstance.alertPanel.SetActive(true);
            GameUI._GameUIInstance.alertPanelText1.text = error;
            // The second alert line is blanked so no text from an earlier alert remains.
            GameUI._GameUIInstance.alertPanelText2.text = "";
        }


    }
}
