/*
 * Keeps the table's chips for the three baccarat bet areas and the player's balance in static
 * state shared by every caller. Each Category stores the chips placed in its area and a copy of
 * the previous round's chips. The balance is debited as chips go down and credited back when they
 * are cleared. OnAddBet, OnDoubleBets and RepeatBet check the backendData table maximum and the
 * balance before changing anything. They then report through each category's betsUpdated and the
 * GameUI panels. SaveLastBets moves the round's chips into the saved copy, which OnRepeatBets
 * later replays.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sfs2X.Entities.Data;  // SFSObject
namespace Baccarat
{
    public class BaccaratBets : MonoBehaviour
    {
        //***** Player Balance ***//

        static double playerBalance;
        /// <summary>
        /// Holds the balance left after debits for chips on the table. The setter is write-only and
        /// pairs with this getter, so updates read as setPlayerBalance = getPlayerBalance - x.
        /// </summary>
        public static double getPlayerBalance { get { return playerBalance; } }
        public static double setPlayerBalance { set { playerBalance = value; } }

        /// <summary>
        /// Chips for one bet area; GetCategory hands out only the three static instances below, or
        /// null.
        /// </summary>
        public class Category
        {
            /// <summary>
            /// Raised after this area's chips change so its display can refresh; OnDoubleBets tests
            /// it for null before calling.
            /// </summary>
            public System.Action betsUpdated;

            /// <summary>
            /// One entry per chip value, in the order placed; doubling rewrites every entry and
            /// repeating replaces the whole list.
            /// </summary>
            public List<int> betStorage = new List<int>();
            /// <summary>
            /// Chips from the previous round, written by SaveLastBets and read by OnRepeatBets.
            /// </summary>
            public List<int> lastBetStorage = new List<int>();

            /// <summary>
            /// Summed on every read: chips 100, 500 and 25 give 625, and an empty area gives 0.
            /// </summary>
            public int TotalBet
            {
                get
                {
                    int sum = 0;
                    foreach (int num in betStorage)
                    {
                        sum = sum + num;
                    }
                    return sum;
                }
            }

        }

        public static Category PlayerCategory = new Category();
        public static Category bankerCategory = new Category();
        public static Category TieCategory = new Category();
        /// <summary>
        /// Maps a bet type to its static category; any other value yields null.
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

        /// <summary>
        /// Combined chips over all three areas, the figure checked against backendData.maxBet.
        /// </summary>
        public static int GetTotalBet()
        {
            return PlayerCategory.TotalBet + bankerCategory.TotalBet + TieCategory.TotalBet;
        }

        /// <summary>
        /// Empties the current chips without returning them to the balance and without raising
        /// betsUpdated.
        /// </summary>
        public static void ClearAllBets()
        {
            PlayerCategory.betStorage.Clear();
            bankerCategory.betStorage.Clear();
            TieCategory.betStorage.Clear();
        }

        /// <summary>
        /// Puts one chip of Coins.selectedValue on an area. The table maximum is tested before the
        /// balance, so a chip that fails both shows only the maximum alert. Either failure leaves
        /// the chips and the balance untouched.
        /// </summary>
        public static void OnAddBet(BetType betType)
        {
            int sum = GetTotalBet();
            // Example: maxBet 5000 with 4800 on the table and a 500 chip gives 5300, which exceeds
            // the limit; a total landing exactly on 5000 is allowed.
            if ((sum + Coins.selectedValue) > backendData.maxBet)
            {
                Debug.Log("Too Much Bet");
                GameUI._GameUIInstance.alertPanel.SetActive(true);
                GameUI._GameUIInstance.alertPanelText1.text = "The overall maximum play \npoint is "+backendData.maxBet.ToString()+".";
                GameUI._GameUIInstance.alertPanelText2.text = "Please place lesser chip\nvalues.";
                return;
            }
            // The balance must cover the whole chip: with 300 left a 500 chip is refused, while
            // exactly 500 left goes to zero and is allowed.
            if ((getPlayerBalance - Coins.selectedValue) < 0)
            {
                Debug.Log("You dont have sufficien amount");
                GameUI._GameUIInstance.lessSufficientBalance.SetActive(true);
                return;
            }
                // From here the bet is accepted: the Deal button shows, Repeat hides, and the
                // GameUI flags are set before the chip is stored.
                GameUI._GameUIInstance.Deal.SetActive(true);
                GameUI._GameUIInstance.Repeat.SetActive(false);
                GameUI._GameUIInstance.executeDoble = true;
                GameUI._GameUIInstance.executeRepeat = false;
                GameUI._GameUIInstance.timeStamp = true;
                BaccaratBets.Category category = GetCategory(betType);
                category.betStorage.Add(Coins.selectedValue);
                // The chip is debited as it is placed, so later checks see a balance that already
                // excludes it.
                setPlayerBalance = getPlayerBalance - Coins.selectedValue;
                category.betsUpdated();
        }

        /// <summary>
        /// Returns every chip in all three areas to the balance, empties each area and raises its
        /// betsUpdated, then raises OnBetsClear once at the end.
        /// </summary>
        public static void OnClearBets()
        {
            
            BaccaratBets.Category player1 = GetCategory(BetType.Player);
            BaccaratBets.Category banker1 = GetCategory(BetType.banker);
            BaccaratBets.Category tie1 = GetCategory(BetType.Tie);
            // Chips are credited one by one: 100 and 500 on Player with a balance of 400 leave
            // 1000.
            foreach (int num in player1.betStorage)
            {
                setPlayerBalance = getPlayerBalance + num;
            }
            player1.betStorage.Clear();
            player1.betsUpdated();
            foreach (int num in banker1.betStorage)
            {
                setPlayerBalance = getPlayerBalance + num;
            }
            banker1.betStorage.Clear();
            banker1.betsUpdated();
            foreach (int num in tie1.betStorage)
            {
                setPlayerBalance = getPlayerBalance + num;
            }
            tie1.betStorage.Clear();
            tie1.betsUpdated();

            OnBetsClear();
        }

        /// <summary>
        /// Raised by OnClearBets after all three areas have been refunded and emptied.
        /// </summary>
        public static event System.Action OnBetsClear;

        /// <summary>
        /// Doubles every chip in place. The table limit is checked with the doubled total; the
        /// balance needs to cover only the current total, which is all that is debited.
        /// </summary>
        public static void OnDoubleBets()
        {
            //  get all categories
            BaccaratBets.Category player = GetCategory(BetType.Player);
            BaccaratBets.Category banker = GetCategory(BetType.banker);
            BaccaratBets.Category tie = GetCategory(BetType.Tie);

            //get the total amount in the category 
            int sum = GetTotalBet() * 2;

            if (sum > backendData.maxBet)
            {
                Debug.Log("Too Much Bet");
                GameUI._GameUIInstance.alertPanel.SetActive(true);
                GameUI._GameUIInstance.alertPanelText1.text = "The overall maximum play \npoint is " + backendData.maxBet.ToString();
                GameUI._GameUIInstance.alertPanelText2.text = "Please place lesser chip\nvalues.";
                return;
            }
            // The balance already excludes the chips on the table, so it needs to cover one more
            // total only. Example: 300 on the table and 400 left doubles to 600.
            if (GetTotalBet() > getPlayerBalance)
            {
                Debug.Log("you don't have suffiecient amount--");
                GameUI._GameUIInstance.lessSufficientBalance.SetActive(true);
                return;
            }

            {
                // The current total is debited once; together with the chips already paid for on
                // the table, this covers the doubled stake.
                setPlayerBalance = getPlayerBalance - GetTotalBet();

                // Each area's chips are doubled into this scratch list. The area is then emptied
                // and refilled from it, and the list is cleared before the next area.
                List<int> tempValues = new List<int>();
                tempValues.Clear();

                foreach (int num in player.betStorage)
                {
                    tempValues.Add(num * 2);
                    Debug.Log("bets" + num);
                }
                player.betStorage.Clear();
                foreach (int num in tempValues)
                {
                    player.betStorage.Add(num);
                }

                tempValues.Clear();

                foreach (int num in banker.betStorage)
                {
                    tempValues.Add(num * 2);
                    Debug.Log("bets" + num);
                }
                banker.betStorage.Clear();
                foreach (int num in tempValues)
                {
                    banker.betStorage.Add(num);
                }


                tempValues.Clear();

                foreach (int num in tie.betStorage)
                {
                    tempValues.Add(num * 2);
                }
                tie.betStorage.Clear();
                foreach (int num in tempValues)
                {
                    tie.betStorage.Add(num);
                }
                tempValues.Clear();

                if (player.betsUpdated != null)
                    player.betsUpdated();

                if (banker.betsUpdated != null)
                    banker.betsUpdated();

                if (tie.betsUpdated != null)
                    tie.betsUpdated();
            }
        }

        /// <summary>
        /// Replaces the current chips with last round's saved chips, then lets RepeatBet check the
        /// balance, debit it and draw the chips. The saved copy is left in place, so the same round
        /// can be repeated again.
        /// </summary>
        public static void OnRepeatBets()
        {
            Debug.Log("Repeat button");

            BaccaratBets.Category player2 = GetCategory(BetType.Player);
            BaccaratBets.Category banker2 = GetCategory(BetType.banker);
            BaccaratBets.Category tie2 = GetCategory(BetType.Tie);

            player2.betStorage.Clear();
            foreach (int num in player2.lastBetStorage)
            {
                player2.betStorage.Add(num);
            }

            banker2.betStorage.Clear();
            foreach (int num in banker2.lastBetStorage)
            {
                banker2.betStorage.Add(num);
            }

            tie2.betStorage.Clear();
            foreach (int num in tie2.lastBetStorage)
            {
                tie2.betStorage.Add(num);
            }
            RepeatBet();

        }

        /// <summary>
        /// Copies each area's chips into its saved list before emptying them, so the copy must come
        /// first. Nothing goes back to the balance here.
        /// </summary>
        public static void SaveLastBets()
        {
            BaccaratBets.Category player3 = GetCategory(BetType.Player);
            BaccaratBets.Category banker3 = GetCategory(BetType.banker);
            BaccaratBets.Category tie3 = GetCategory(BetType.Tie);

            player3.lastBetStorage.Clear();
            foreach (int num in player3.betStorage)
            {
                player3.lastBetStorage.Add(num);
            }

            player3.betStorage.Clear();

            banker3.lastBetStorage.Clear();
            foreach (int num in banker3.betStorage)
            {
                banker3.lastBetStorage.Add(num);
            }

            banker3.betStorage.Clear();

            tie3.lastBetStorage.Clear();
            foreach (int num in tie3.betStorage)
            {
                tie3.lastBetStorage.Add(num);
            }
            tie3.betStorage.Clear();
        }

        /// <summary>
        /// Checks and debits the restored chips as one stake, then draws one chip per non-empty
        /// area, labelled with that area's total.
        /// </summary>
        public static void RepeatBet()
        {
            BaccaratBets.Category player = GetCategory(BetType.Player);
            BaccaratBets.Category banker = GetCategory(BetType.banker);
            BaccaratBets.Category tie= GetCategory(BetType.Tie);


            //If Check to check the balance
            if (GetTotalBet()  > getPlayerBalance)
            {
                Debug.Log("You dont have sufficien amount");
                GameUI._GameUIInstance.lessSufficientBalance.SetActive(true);
                player.betStorage.Clear();
                banker.betStorage.Clear();                   
                tie.betStorage.Clear();
                return;
            }

            setPlayerBalance = getPlayerBalance - GetTotalBet();
            GameUI._GameUIInstance.OnTotalBetsUpdated();

            // Each area gets a single chip object, parented without keeping world position and
            // then moved onto the parent. It shows the area's total rather than its separate
            // chips.
            if (player.betStorage.Count > 0)
            {
                GameObject tempSelectedChip1 = Object.Instantiate(GameUI._GameUIInstance.coinPrefab);
                tempSelectedChip1.transform.SetParent(GameUI._GameUIInstance.playerCoinParent, false);
                tempSelectedChip1.transform.position = GameUI._GameUIInstance.playerCoinParent.transform.position;
                spriteSelection(tempSelectedChip1, player.TotalBet);
                tempSelectedChip1.transform.GetChild(0).GetComponent<Text>().text = player.TotalBet.ToString();
                tempSelectedChip1.SetActive(true);
            }
            if (banker.betStorage.Count > 0)
            {
                GameObject tempSelectedChip2 = Object.Instantiate(GameUI._GameUIInstance.coinPrefab);
                tempSelectedChip2.transform.SetParent(GameUI._GameUIInstance.bankerCoinParent, false);
                tempSelectedChip2.transform.position = GameUI._GameUIInstance.bankerCoinParent.transform.position;                
                spriteSelection(tempSelectedChip2, banker.TotalBet);
                tempSelectedChip2.transform.GetChild(0).GetComponent<Text>().text = banker.TotalBet.ToString();
                tempSelectedChip2.SetActive(true);
            }
            if (tie.betStorage.Count > 0)
            {
                GameObject tempSelectedChip3 = Object.Instantiate(GameUI._GameUIInstance.coinPrefab);
                tempSelectedChip3.transform.SetParent(GameUI._GameUIInstance.tieCoinParent, false);
                tempSelectedChip3.transform.position = GameUI._GameUIInstance.tieCoinParent.transform.position;               
                spriteSelection(tempSelectedChip3, tie.TotalBet);
                tempSelectedChip3.transform.GetChild(0).GetComponent<Text>().text = tie.TotalBet.ToString();
                tempSelectedChip3.SetActive(true);
            }
            GameUI._GameUIInstance.Repeat.SetActive(false);
            GameUI._GameUIInstance.executeRepeat = false;
            GameUI._GameUIInstance.ActivateObjects();
        }

        /// <summary>
        /// Picks a chip face by value; the loop keeps overwriting, so the last denomination reached
        /// wins. A total of 1500 passes 100, 500 and 1000 and gets sprites[2]. Below 100, the
        /// prefab's sprite is left as it is.
        /// </summary>
        public static void spriteSelection(GameObject go, int totalBets)
        {
            // Must stay in ascending order, and index i here selects GameUI sprites[i].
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
