/*
 * Drives the client side of a timed baccarat round from server extension responses.
 * OnExtensionResponseRecieved routes each command to a handler. The session-info reply builds the
 * round's schedule on GameClock from the gap between the server's session start time and the
 * server's current time. The Cards, WinType and Winner replies store results in backendData and
 * GameUI, and each raises GameUI._count. Scheduled callbacks then send backup bets, lock the
 * table, show the last-call banner and start the card deal, and the shared setObjectFalse
 * coroutine hides each banner again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;

namespace BaccaratTimer
{
    public class AutoResponseHandlers : MonoBehaviour
    {
        /// <summary>
        /// Supplies AutoBetCall for the bet lock and BetHandler for each backup bet call.
        /// </summary>
        public DealScript _dealScriptObj;
        public WinnerStack _winnerStackObj;


        public static int timeToBeShownOnScreen;
        
        private int lockAllBettingOptions;
        private int timeLeftForCardAnim;

        /// <summary>
        /// Seconds after session start at which a backup bet call is scheduled; any point already
        /// passed when session info arrives is skipped.
        /// </summary>
        public static int[] backUpBetIntervals = new int[] { 10, 15, 25 };

        /// <summary>
        /// The handler listens only while the object is enabled, and OnDisable removes the same
        /// handler, so a re-enabled object is not subscribed twice.
        /// </summary>
        void OnEnable()
        {
            SFS.ExtensionResponseReceived += this.OnExtensionResponseRecieved;
        }

        void OnDisable()
        {
            SFS.ExtensionResponseReceived -= this.OnExtensionResponseRecieved;
        }

        /// <summary>
        /// Commands not listed in the switch are ignored.
        /// </summary>
        private void OnExtensionResponseRecieved(string cmd, SFSObject dataObj, Room room)
        {
            switch (cmd)
            {
                case "Cards":
                    this.CardsHandler(dataObj);
                    break;
                case "WinType":
                    WinTypeHandler(dataObj);
                    break;
                case "Winner":
                    WinnerHandler(dataObj);
                    break;
                case "GameOver":
                    this.GameOverHandler(dataObj);
                    break;
                case "GetCurrentSessionInfo":
                    this.GetCurrentSessionInfoHandler(dataObj);
                    break;
            }
        }

        private void GetCurrentSessionInfoHandler(SFSObject dataObj)
        {
            // The loading entry is removed before any check, so the indicator clears even when
            // maintenance or a false dbResult stops the handler.
            LoadingIndicator.StaticInstance.RemoveProccess("session");

            if (ServerMaintenance.IsUnderMaintenance(dataObj))
            {
                return;
            }

            bool dbResult = dataObj.GetBool("dbResult");

            if (dbResult)
            {
                GameUI._GameUIInstance.inProgressPopUp.SetActive(false);

                backendData.dbResult = dataObj.GetBool("dbResult");
                backendData.sessionCreationTime = dataObj.GetUtfString("sessionCreationTime");
                backendData.serverCurrentTime = dataObj.GetUtfString("serverCurrentTime");
                backendData.session_id = Int64.Parse(dataObj.GetUtfString("session_id"));
                backendData.gameMaintain = dataObj.GetInt("gameMaintain");

                backendData.betPlacedTime = dataObj.GetInt("betPlacedTime");
                backendData.sessionCreationOn = dataObj.GetInt("sessionCreationOn");

                // getting ids
                long receivedId = -1;

                if (dataObj.ContainsKey("session_id"))
                {
                    receivedId = Int64.Parse(dataObj.GetUtfString("session_id"));
                }

                // getting current session timer setting data

                DateTime sessionStartTime = DateTime.Now;

                try
                {
                    // A missing or unparsable time keeps the local clock value. If both parses
                    // fail, the elapsed time comes out near zero and the round is timed as if it
                    // had just started.
                    sessionStartTime =
                        DateTime.Parse(SFSExt.GetString(dataObj, "sessionCreationTime"), System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                }

                DateTime currentTime = DateTime.Now;

                try
                {
                    currentTime = DateTime.Parse(SFSExt.GetString(dataObj, "serverCurrentTime"), System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                }

                // Defaults used when the server omits the key: a 60-second session, with bet
                // placement configured at 53 seconds.
                int sessionCreationOn = 60;

                if (dataObj.ContainsKey("sessionCreationOn"))
                {
                    sessionCreationOn = dataObj.GetInt("sessionCreationOn");
                }

                int betPlacedTime = 53;

                if (dataObj.ContainsKey("betPlacedTime"))
                {
                    betPlacedTime = dataObj.GetInt("betPlacedTime");
                }
                

                Debug.Log("sessionStartTime : " + sessionStartTime);
                Debug.Log("currentTime : " + currentTime);

                // The difference is truncated to whole seconds. Example: created at 10:00:00 and
                // server time 10:00:20 gives 20; with sessionCreationOn 60, the cards are shown in
                // 40 seconds.
                int sessionElapsedTime = (int)(currentTime.Subtract(sessionStartTime).TotalSeconds);
            
                Debug.Log("sessionElapsedTime : " + sessionElapsedTime);

                // Now lets find how long to wait to perform certain actions
                int secondsLeftForSessionToEnd = sessionCreationOn - sessionElapsedTime;
                // Bet lock and last call both start from a configured offset from session start,
                // passed through RoundTo(5), and are then shifted back by the elapsed time.
                int secondsLeftForBetLock = (betPlacedTime - 1).RoundTo(5) - sessionElapsedTime;
                int secondsLeftForShowingCards = sessionCreationOn - sessionElapsedTime;
                int secondsLeftForLastCall = (sessionCreationOn - 5).RoundTo(5)- sessionElapsedTime;
               
                // The place-your-bets banner is shown only when more than five seconds remain
                // before the deal; setObjectFalse hides it three seconds later.
                if (secondsLeftForShowingCards > 5)
                {
                    // Show Begin Your Bets
                    GameUI._GameUIInstance.placeYourBets.SetActive(true);
                    // Close the alert after some time
                    StartCoroutine(setObjectFalse());
                }

                // Find out when the backups will be processed so that next session will be less laggy
                List<int> backUpStartTimes = new List<int>();

                // Example: 12 seconds elapsed turns 10, 15 and 25 into waits of 3 and 13 seconds;
                // the 10-second point has already passed and is dropped.
                for (int i = 0; i < backUpBetIntervals.Length; i++)
                {
                    int currentBackupTime = backUpBetIntervals[i] - sessionElapsedTime;
                    if (currentBackupTime > 0)
                        backUpStartTimes.Add(currentBackupTime);
                }

                MonoBehaviour.print("timeToBeShownOnScreen: " + secondsLeftForShowingCards);
                MonoBehaviour.print("Bet locks in: " + secondsLeftForBetLock);
                MonoBehaviour.print("Backup bets will be sent in: " + backUpStartTimes.GetDump('\n'));
                MonoBehaviour.print("secondsLeftForLastCall:  " +secondsLeftForLastCall);
                
                // Save existing bet.
                if (backendData.session_id != receivedId)
                    BaccaratBets.SaveLastBets();

                // Clear all existing bets.
                BaccaratBets.ClearAllBets();

                // Once the lock time has passed, none of the lock, last-call or backup events is
                // scheduled.
                if (secondsLeftForBetLock > 0)
                {
                    // Nomorebets locks the table and sends the stake at the bet-lock time, inside
                    // the bet window; LastCallToBet shows its banner at the last-call time.
                    GameClock.AddEvent(new ClockEvent(GameClock.GetFutureTime(secondsLeftForBetLock), Nomorebets));
                    GameClock.AddEvent(new ClockEvent(GameClock.GetFutureTime(secondsLeftForLastCall), LastCallToBet));

                    for (int i = 0; i < backUpStartTimes.Count; i++)
                    {
                        GameClock.AddEvent(
                            // This go to the server and takes the current bet
                            new ClockEvent(GameClock.GetFutureTime(backUpStartTimes[i]), CallBetPlaceHandler)
                        );
                    }
                }

                // Zero schedules nothing and opens no popup. A negative value means the deal time
                // has passed, so the in-progress popup covers the table until a later successful
                // session reply or a banner's setObjectFalse hides it.
                if (secondsLeftForShowingCards > 0)
                {
                    GameClock.AddEvent(new ClockEvent(GameClock.GetFutureTime(secondsLeftForShowingCards), ShowCards));
                }
                else if(secondsLeftForShowingCards < 0)
                {
                    GameUI._GameUIInstance.inProgressPopUp.SetActive(true);
                }

                // The session timer targets one second after the deal, whether the remaining time
                // is positive or not.
                SessionTimer.StartTimer(GameClock.GetFutureTime(secondsLeftForShowingCards + 1));

                if (secondsLeftForShowingCards < 5)
                {
                    UnityEngine.Debug.Log("inside----");
                }
            }
        }

        void Update()
        {
          
        }

        private void LastCallToBet()
        {
            GameUI._GameUIInstance.lastChance.SetActive(true);
            StartCoroutine(setObjectFalse());
        }
        private void Nomorebets()
        {
            _dealScriptObj.AutoBetCall();
            GameUI._GameUIInstance.noMoreBets.SetActive(true);
            StartCoroutine(setObjectFalse());
        }

        /// <summary>
        /// Runs at the deal time: starts the card animation, then moves this round's stakes into
        /// the last-bet store for Repeat and empties the current stakes.
        /// </summary>
        private void ShowCards()
        {
            CardAnimPositions._card.allocateCard();

            BaccaratBets.SaveLastBets();
            BaccaratBets.ClearAllBets();
        }

        private void CallBetPlaceHandler()
        {
            _dealScriptObj.BetHandler();
        }

      /// <summary>
      /// Every banner shares this coroutine. After three seconds it hides whichever of the four
      /// overlays is active, so a banner shown during another banner's wait is cut short, and the
      /// in-progress popup is hidden too.
      /// </summary>
      IEnumerator setObjectFalse()
        {
            yield return new WaitForSeconds(3.0f);
            if (GameUI._GameUIInstance.placeYourBets.activeSelf)
            {
                GameUI._GameUIInstance.placeYourBets.SetActive(false);
            }

            if (GameUI._GameUIInstance.noMoreBets.activeSelf)
            {
                GameUI._GameUIInstance.noMoreBets.SetActive(false);
                
            }
            if (GameUI._GameUIInstance.lastChance.activeSelf)
            {
                GameUI._GameUIInstance.lastChance.SetActive(false);
                
            }
            if (GameUI._GameUIInstance.inProgressPopUp.activeSelf)
            {
                GameUI._GameUIInstance.inProgressPopUp.SetActive(false);
                
            }
            
            

        }


        /// <summary>
        /// The GameOver reply is accepted and nothing is done with it.
        /// </summary>
        private void GameOverHandler(SFSObject dataObj)
        {
        }

        /// <summary>
        /// Stores the dealt card indices and running points for CardAnimPositions. The Count fields
        /// cap how many cards per side the deal draws. An empty array leaves the previous round's
        /// GameUI index array and count in place.
        /// </summary>
        private void CardsHandler(SFSObject dataObj)
        {
            backendData.playerCardIndex = dataObj.GetIntArray("playercard");
            backendData.bankerCardIndex = dataObj.GetIntArray("bankercard");

            backendData.playerScore = dataObj.GetIntArray("playerPoint");
            backendData.bankerScore = dataObj.GetIntArray("bankerPoint");

            if (backendData.playerCardIndex.Length > 0)
            {
                GameUI.PlayerCardIndex = backendData.playerCardIndex;
                GameUI.PlayerCardIndexCOunt = backendData.playerCardIndex.Length;

                for(int i =0;i< GameUI.PlayerCardIndex.Length; i++)
                {
                    UnityEngine.Debug.Log("GameUI._GameUIInstance.PlayerCardIndex0  " + GameUI.PlayerCardIndex[i]);
                }
            }
            else
            {
                UnityEngine.Debug.Log(" backendData.bankerCardIndex => " + backendData.playerCardIndex);
            }

            if (backendData.bankerCardIndex.Length > 0)
            {
                GameUI.BankerCardIndex = backendData.bankerCardIndex;
                GameUI.BankerCardIndexCOunt = backendData.bankerCardIndex.Length;

                for (int i = 0; i < GameUI.BankerCardIndex.Length; i++)
                {
                    UnityEngine.Debug.Log("GameUI._GameUIInstance.BankerCardIndex0  " + GameUI.BankerCardIndex[i]);
                }
            }
            else
            {
                UnityEngine.Debug.Log("backendData.bankerCardIndex = > " + backendData.bankerCardIndex);
            }
            // Each of the Cards, WinType and Winner replies raises GameUI._count once.
            GameUI._count++;
        }


        /// <summary>
        /// An empty or missing win type returns before raising GameUI._count, so winnerName keeps
        /// its previous value, though backendData.gameWin is still overwritten.
        /// </summary>
        private void WinTypeHandler(SFSObject dataObj)
        {
            backendData.gameWin = dataObj.GetUtfString("winType");

            if (!string.IsNullOrEmpty(backendData.gameWin))
            {
                GameUI._GameUIInstance.winnerName = backendData.gameWin;
            }
            else
            {
                return;
            }
            GameUI._count++;
        }

        private void WinnerHandler(SFSObject dataObj)
        {
            Debug.Log("baccaratTimer OnEnable");

            Debug.Log("WinnerHandler Called -----------> Response");

            backendData.winamount = dataObj.GetDouble("winAmt");
            backendData.amount = dataObj.GetDouble("currentBalance");

            // The win amount is shown only when the player had a stake on some side; otherwise
            // both fields show -1. The play field shows GameUI.Balance, not the currentBalance
            // stored above.
            if (GameUI._GameUIInstance._playerAmount > 0 || GameUI._GameUIInstance._bankerAmount > 0 || GameUI._GameUIInstance._tieAmount > 0)
            {
                GameUI._GameUIInstance.winObjectText.text = backendData.winamount.ToString();
                GameUI._GameUIInstance.playObjectText.text = GameUI.Balance.ToString();
            }
            else
            {
                GameUI._GameUIInstance.winObjectText.text = "-1";
                GameUI._GameUIInstance.playObjectText.text = "-1";
            }

            GameUI._count++;
        }
    }
}

/// <summary>
/// Has no behaviour; both Unity callbacks are empty.
/// </summary>
public class BlinkObject : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
