/*
 * Keeps the player's chips for the current round per side (player, banker, tie) in static lists
 * shared across the game. A local balance is debited as chips are placed and credited when they
 * are cleared. Add, clear, double and repeat each check the table limit or the balance, change the
 * lists and raise each side's betsUpdated so the UI redraws. SaveLastBets moves a round's chips
 * into lastBetStorage; OnRepeatBets later copies them back, and RepeatBet debits the balance and
 * draws one summary chip per side.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
namespace BaccaratTimer
{
    public class BaccaratBets : MonoBehaviour
    {
        /// <summary>
        /// One side's stake: betStorage holds each chip value placed this round, and lastBetStorage
        /// holds the chips saved from the previous round for Repeat.
        /// </summary>
        public class Category
        {
            /// <summary>
            /// Raised after the side's chips change. OnAddBet and OnClearBets invoke it without a
            /// null check, so a subscriber must be attached first.
            /// </summary>
            public System.Action betsUpdated;
            public List<int> betStorage = new List<int>();
            public List<int> lastBetStorage = new List<int>();

            /// <summary>
            /// Sum of the chip values, recomputed on every read; 0 when the list is empty.
            /// </summary>
            public int TotalBet
            {
                get
                {
                    int total = 0;
                    foreach (int bet in betStorage)
                    {
                        total += bet;
                    }
                    return total;
                }
            }
        }

        public static Category PlayerCategory = new Category();
        public static Category bankerCategory = new Category();
        public static Category TieCategory = new Category();

        /// <summary>
        /// Local balance used by the bet checks, separate from GameUI.Balance; BaccaratUsserDetails
        /// seeds it from the user's real money.
        /// </summary>
        static double playerBalance;

        // get player balance

        public static double getPlayerBalance { get => playerBalance; }

        //set player balance
        public static double setPlayerBalance { set => playerBalance = value;  }
        /// <summary>
        /// Total stake at the most recent SaveLastBets call.
        /// </summary>
        public static double saveLastBetsAmount;
        public static event System.Action OnBetsClear;

        /// <summary>
        /// Any other BetType value yields null.
        /// </summary>
        public static Category GetCategory(BetType type)
        {
            switch (type)
            {
                case BetType.Player:
                    return PlayerCategory;

                case BetType.banker:
                    return bankerCategory;

                case BetType.Tie:
                    return TieCategory;

                default:
                    return null;
            }
        }

        public static int GetTotalBet()
        {
            return GetCategory(BetType.Player).TotalBet +
                   GetCategory(BetType.banker).TotalBet +
                   GetCategory(BetType.Tie).TotalBet ;
        }

        /// <summary>
        /// Empties the current chips without refunding the balance or raising betsUpdated;
        /// lastBetStorage is left as it is.
        /// </summary>
        public static void ClearAllBets()
        {
            PlayerCategory.betStorage.Clear();
            bankerCategory.betStorage.Clear();
            TieCategory.betStorage.Clear();

        }
        public static void OnAddBet(BetType betType)
        {
            int currentTotalBets = GetTotalBet();

            // The table limit is checked first, so a chip that breaks both the limit and the
            // balance shows only the limit alert. Example: maxBet 5000 with 4800 staked rejects a
            // 500 chip (5300), while a 300 chip on a 200 balance fails the balance check.
            if ((currentTotalBets + Coins.selectedValue) > backendData.maxBet)
            {
                Debug.Log("Too Much Bet");
                GameUI._GameUIInstance.alertPanel.SetActive(true);
                GameUI._GameUIInstance.alertPanelText1.text = "The overall maximum play \npoint is "+ backendData.maxBet.ToString()+ ".";
                GameUI._GameUIInstance.alertPanelText2.text = "Please place lesser chip\nvalues.";
                return;
            }
            else if ((getPlayerBalance - Coins.selectedValue) < 0)
            {
                Debug.Log("You dont have sufficien amount");
                GameUI._GameUIInstance.lessSufficientBalance.SetActive(true);
                return;
            }
            GameUI._GameUIInstance.Repeat.SetActive(false);//handling repeat diff timer
            GameUI._GameUIInstance.executeDoble = true;//handling repeat and double diff timer
            GameUI._GameUIInstance.executeRepeat = false;//handling repeat and double diff timer
            GameUI._GameUIInstance.timeStamp = true;//handling repeat and double and undo diff timer

            Category category = GetCategory(betType);
            category.betStorage.Add(Coins.selectedValue);

            // Each chip is debited as it is placed, so the balance already excludes the current
            // stakes.
            setPlayerBalance = getPlayerBalance - Coins.selectedValue;
            category.betsUpdated.Invoke();

        }

        /// <summary>
        /// Refunds every chip to the local balance before clearing each side; for example, player
        /// chips of 100 and 500 add 600 back. Each side then raises betsUpdated, and OnBetsClear
        /// fires, which also needs a subscriber.
        /// </summary>
        public static void OnClearBets()
        {
            Category PlayerCat = GetCategory(BetType.Player);
            Category bankerCat = GetCategory(BetType.banker);
            Category tieCat = GetCategory(BetType.Tie);

            foreach (int bet in PlayerCat.betStorage)
            {
                setPlayerBalance = getPlayerBalance + bet;
            }
            PlayerCat.betStorage.Clear();
            PlayerCat.betsUpdated.Invoke();

            foreach (int bet in bankerCat.betStorage)
            {
                setPlayerBalance = getPlayerBalance + bet;
            }
            bankerCat.betStorage.Clear();
            bankerCat.betsUpdated.Invoke();

            foreach (int bet in tieCat.betStorage)
            {
                setPlayerBalance = getPlayerBalance + bet;
            }
            tieCat.betStorage.Clear();
            tieCat.betsUpdated.Invoke();
            OnBetsClear.Invoke();
        }

        /// <summary>
        /// Doubling needs the doubled total within the table limit and the added half within the
        /// balance, which is all that is debited. Example: 300 staked doubles to 600 and takes 300
        /// from the balance.
        /// </summary>
        public static void OnDoubleBets()
        {
            Category PlayerCat = GetCategory(BetType.Player);
            Category bankerCat = GetCategory(BetType.banker);
            Category tieCat = GetCategory(BetType.Tie);
            int currentBets = GetTotalBet() * 2;
            
            
            if (currentBets > backendData.maxBet)
            {
                Debug.Log("Too Much Bet");
                GameUI._GameUIInstance.alertPanel.SetActive(true);
                GameUI._GameUIInstance.alertPanelText1.text = "The overall maximum play \npoint is "+ backendData.maxBet.ToString();
                GameUI._GameUIInstance.alertPanelText2.text = "Please place lesser chip\nvalues.";
                return;
            }
            else if (GetTotalBet() > getPlayerBalance)
            {
                Debug.Log("you don't have suffiecient amount--");
                GameUI._GameUIInstance.lessSufficientBalance.SetActive(true);
                return;
            }

            // Debits the total before doubling, which equals the amount being added.
            setPlayerBalance = getPlayerBalance - GetTotalBet();

            // Each side is rebuilt chip by chip, so the chip count stays the same: [100, 500]
            // becomes [200, 1000].
            List<int> tmpList = new List<int>();
            tmpList.Clear();
            foreach (int bet in PlayerCat.betStorage)
            {
                tmpList.Add(2 * bet);
                Debug.Log("bets"+bet);
            }
            PlayerCat.betStorage.Clear();
            foreach (int b in tmpList)
            {
                PlayerCat.betStorage.Add(b);
            }

            tmpList.Clear();
            foreach (int bet in bankerCat.betStorage)
            {
                tmpList.Add(2 * bet);
                Debug.Log("bets"+bet);
            }
            bankerCat.betStorage.Clear();
            foreach (int b in tmpList)
            {
                bankerCat.betStorage.Add(b);
            }

            tmpList.Clear();
            foreach (int bet in tieCat.betStorage)
            {
                tmpList.Add(2 * bet);
            }
            tieCat.betStorage.Clear();
            foreach (int b in tmpList)
            {
                tieCat.betStorage.Add(b);
            }
            tmpList.Clear();

            // Unlike add and clear, doubling raises betsUpdated only when a subscriber is
            // attached.
            if (null != PlayerCat.betsUpdated) PlayerCat.betsUpdated.Invoke();
            if (null != bankerCat.betsUpdated) bankerCat.betsUpdated.Invoke();
            if (null != tieCat.betsUpdated) tieCat.betsUpdated.Invoke();
        }

        /// <summary>
        /// Copies the saved chips into the current lists; RepeatBet then validates the copied
        /// total, debits it and draws the chips.
        /// </summary>
        public static void OnRepeatBets()
        {
            Debug.Log("Repeat button");
            Category PlayerCat = GetCategory(BetType.Player);
            Category bankerCat = GetCategory(BetType.banker);
            Category tieCat = GetCategory(BetType.Tie);

            PlayerCat.betStorage.Clear();
            foreach (int bet in PlayerCat.lastBetStorage)
            {
                PlayerCat.betStorage.Add(bet);
            }

            bankerCat.betStorage.Clear();
            foreach (int bet in bankerCat.lastBetStorage)
            {
                bankerCat.betStorage.Add(bet);
            }
            tieCat.betStorage.Clear();
            foreach (int bet in tieCat.lastBetStorage)
            {
                tieCat.betStorage.Add(bet);
            }
            RepeatBet();
        }

        /// <summary>
        /// Copies each side's current chips into lastBetStorage and empties betStorage. A round
        /// with no chips therefore leaves empty last-bet lists, and Repeat later finds nothing to
        /// place.
        /// </summary>
        public static void SaveLastBets()
        {
            Category PlayerCat = GetCategory(BetType.Player);
            Category bankerCat = GetCategory(BetType.banker);
            Category tieCat = GetCategory(BetType.Tie);

            saveLastBetsAmount = GetTotalBet();
            Debug.Log("----------------saveLastBetsAmount-----------------------" + saveLastBetsAmount);

            //Player Save
            PlayerCat.lastBetStorage.Clear();
            foreach (int player in PlayerCat.betStorage)
            {
                PlayerCat.lastBetStorage.Add(player);
            }
            PlayerCat.betStorage.Clear();

            bankerCat.lastBetStorage.Clear();
            foreach (int banker in bankerCat.betStorage)
            {
                bankerCat.lastBetStorage.Add(banker);
            }
            bankerCat.betStorage.Clear();

            tieCat.lastBetStorage.Clear();
            foreach (int banker in tieCat.betStorage)
            {
                tieCat.lastBetStorage.Add(banker);
            }
            tieCat.betStorage.Clear();
        }

        /// <summary>
        /// Works on whatever is in betStorage. Too little balance clears all three sides and shows
        /// an alert. A zero total returns with no change. Otherwise the total is debited once, and
        /// each side with chips gets a single chip object labelled with that side's total.
        /// </summary>
        public static void RepeatBet()
        {
            Category PlayerCat = GetCategory(BetType.Player);
            Category bankerCat = GetCategory(BetType.banker);
            Category tieCat = GetCategory(BetType.Tie);

            if (GetTotalBet() > getPlayerBalance)
            {
                Debug.Log("You dont have sufficien amount");
                GameUI._GameUIInstance.lessSufficientBalance.SetActive(true);
                PlayerCat.betStorage.Clear();
                bankerCat.betStorage.Clear();
                tieCat.betStorage.Clear();
                return;
            }

            if (GetTotalBet() <= 0)
            {
                Debug.Log("player Placed No Bets In Earlier Session");
                return;
            }
            setPlayerBalance = getPlayerBalance - GetTotalBet();
            
            GameUI._GameUIInstance.OnTotalBetsUpdated();
           
            if (PlayerCat.betStorage.Count > 0)
            {
                // The object is parented to that side's coin area, and its sprite comes from the
                // side's total rather than from individual chips.
                GameObject PlayerChipObject= Instantiate(GameUI._GameUIInstance.coinPrefab);
                PlayerChipObject.transform.SetParent(GameUI._GameUIInstance.playerCoinParent, false);
                PlayerChipObject.transform.position = GameUI._GameUIInstance.playerCoinParent.transform.position;
                spriteSelection(PlayerChipObject, GetCategory(BetType.Player).TotalBet);
                PlayerChipObject.transform.GetChild(0).GetComponent<Text>().text = GetCategory(BetType.Player).TotalBet.ToString();

                    PlayerChipObject.SetActive(true);
            }

            if (bankerCat.betStorage.Count > 0)
            {
                GameObject bankerObject = Instantiate(GameUI._GameUIInstance.coinPrefab);
                bankerObject.transform.SetParent(GameUI._GameUIInstance.bankerCoinParent, false);
                bankerObject.transform.position = GameUI._GameUIInstance.bankerCoinParent.transform.position;
                spriteSelection(bankerObject, GetCategory(BetType.banker).TotalBet);
                bankerObject.transform.GetChild(0).GetComponent<Text>().text = GetCategory(BetType.banker).TotalBet.ToString();
                bankerObject.SetActive(true);
            }

            if (tieCat.betStorage.Count > 0)
            {
                GameObject TieChipObject = Instantiate(GameUI._GameUIInstance.coinPrefab);
                TieChipObject.transform.SetParent(GameUI._GameUIInstance.tieCoinParent, false);
                TieChipObject.transform.position = GameUI._GameUIInstance.tieCoinParent.transform.position;
                spriteSelection(TieChipObject, GetCategory(BetType.Tie).TotalBet);
                TieChipObject.transform.GetChild(0).GetComponent<Text>().text = GetCategory(BetType.Tie).TotalBet.ToString();

                TieChipObject.SetActive(true);
            }

            GameUI._GameUIInstance.Repeat.SetActive(false);//handling repeat diff timer
            GameUI._GameUIInstance.executeRepeat = false;//handling repeat and double, undo diff timer
            GameUI._GameUIInstance.ActivateObjects();
        }

       
    /// <summary>
    /// Picks the sprite of the highest denomination not above the total: 1500 gives index 2 (1000),
    /// and 5000 or more gives index 4. Below 100 the object keeps its existing sprite. GameUI's
    /// sprites needs at least five entries.
    /// </summary>
    public static void spriteSelection(GameObject go, int totalBets)
    {
        int[] denomination = new int[] { 100, 500, 1000, 2000, 5000 };
        for (int i = 0; i < denomination.Length; i++)
        {
            if (totalBets >= denomination[i])
            {
                 go.GetComponent<Image>().sprite = GameUI._GameUIInstance.sprites[i];
            }
        }

    }

}

}
