/*
 * Places betting coins on three bet slots, keeps the bet totals, and redraws those totals every
 * frame. A slot click sets target and calls CoinTravel, which locks input for 0.3 s and calls
 * CoinStacking. CoinStacking creates the selected coinPrefab, animates it onto the slot's stack
 * through CardAnimPositions, adds its value to the totals and takes it from
 * BlackJackStatics.real_money. After 0.2 s, CoinDestroy collapses a tall stack into one coin.
 * lastGo and Ypos hold each slot's stacking height until resetSlot or CleanBetSlots clears them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BlackJack
{
    public class CoinsAnimations : MonoBehaviour
    {
        private static CoinsAnimations instance;

        public static CoinsAnimations Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<CoinsAnimations>();
                }
                return instance;
            }
        }

        public GameObject coinStartPos;
        private Vector3 startTransform;
        public Vector3 endTransform;
        public Vector3 startScaleForCard;
        public Vector3 endScaleForCard;
        public Vector3 startRotationForCard;
        public Vector3 endRotationForCard;
        /// <summary>
        /// Top coin of each slot, indexed 0 to 2 like betSlots. Null means the next coin starts
        /// from the slot's base height.
        /// </summary>
        public GameObject[] lastGo = new GameObject[3];
        /// <summary>
        /// Target y of the coin most recently placed on each slot.
        /// </summary>
        private float[] Ypos = new float[3];
        private string lastgo;
        /// <summary>
        /// Input lock for CoinTravel. It stays false while a placement is within its 0.3 s
        /// cooldown.
        /// </summary>
        public bool run;
        int coinsValue;
        /// <summary>
        /// Sum of all coins placed in this round, shown in Totalbet. In this class only
        /// CoinStacking adds to it.
        /// </summary>
        public double coinsTotal;
        /// <summary>
        /// Running sum like coinsTotal, used in this class only for log output.
        /// </summary>
        double grandTotal;

        List<string> remainingStack = new List<string>();
        public Text[] totalAmount = new Text[3];

        public BetSlots[] betSlots;

        /// <summary>
        /// Per-slot bet sums that Update draws as dollar labels.
        /// </summary>
        public double[] betTotalAmount = new double[3];

        public GameObject Coin100;
        public GameObject Coin200;
        public GameObject Coin500;
        public GameObject Coin1K;
        public GameObject Coin5K;
        public GameObject Coin25;

        /// <summary>
        /// Coin currently chosen for betting, set through CoinHighlight. Its tag decides the value
        /// and the replacement coin.
        /// </summary>
        public GameObject coinPrefab;
        /// <summary>
        /// Slot that receives the next coin. Its tag betSlot1, betSlot2 or betSlot3 picks the
        /// index, and its position sets the base height.
        /// </summary>
        public GameObject target;
        List<GameObject> coinToBeGenerated;

        public double TotalWinAmt;
        public double currentSelectedCoinAmount;
        // Start is called before the first frame update



        void Start()
        {

            // Shows the place-bet prompt for 2 seconds, but only when the player holds at least
            // 10.
            if (BlackJackStatics.real_money >= 10)
            {
                ConditionalUI.Instance.PlaceYourBet.SetActive(true);
                Delayed.Function(() =>
                {
                    ConditionalUI.Instance.PlaceYourBet.SetActive(false);
                }, 2f);
            }


            run = true;
            // betSlots must have at least three elements from the inspector. Each one is replaced
            // with a fresh BetSlots that has its own empty stack.
            betSlots[0] = new BetSlots();
            betSlots[1] = new BetSlots();
            betSlots[2] = new BetSlots();

        }

        // Update is called once per frame
        void Update()
        {


            // Labels are blanked every frame and refilled only for nonzero slots, so a slot back
            // at 0 shows nothing. A betTotalAmount[1] of 70 reads $70.
            totalAmount[0].text = string.Empty;
            totalAmount[1].text = string.Empty;
            totalAmount[2].text = string.Empty;

            if (betTotalAmount[0] != 0)
            {
                totalAmount[0].text = "$" + betTotalAmount[0].ToString();
            }
            if (betTotalAmount[1] != 0)
            {
                totalAmount[1].text = "$" + betTotalAmount[1].ToString();

            }
            if (betTotalAmount[2] != 0)
            {
                totalAmount[2].text = "$" + betTotalAmount[2].ToString();
            }

            // Totalbet text is written only while a bet exists. TotalWin text is never filled
            // here; it is only cleared when TotalWinAmt is 0.
            if (coinsTotal != 0)
            {
                ConditionalUI.Instance.Totalbet.GetComponent<Text>().text = coinsTotal.ToString();

            }

            if (betTotalAmount[0] == 0)
            {
                totalAmount[0].text = string.Empty;
            }

            if (betTotalAmount[1] == 0)
            {
                totalAmount[1].text = string.Empty;
            }

            if (betTotalAmount[2] == 0)
            {
                totalAmount[2].text = string.Empty;
            }
            if (coinsTotal == 0)
            {
                ConditionalUI.Instance.Totalbet.GetComponent<Text>().text = string.Empty;
            }

            if (TotalWinAmt == 0)
            {
                ConditionalUI.Instance.TotalWin.GetComponent<Text>().text = string.Empty;
            }

        }


        /// <summary>
        /// Ignores calls while run is false, so clicks within 0.3 s of a placement are dropped.
        /// </summary>
        public void CoinTravel()
        {
            if (run)
            {
                run = false;
                // Each new coin starts from coinPrefab's current position.
                startTransform = coinPrefab.transform.position;
                Debug.Log("target.tag : " + target.tag);
                // A target tag other than betSlot1 to 3 places nothing but still starts the 0.3 s
                // lock.
                if (target.tag == "betSlot1")
                {
                    CoinStacking(0);

                }
                else if (target.tag == "betSlot2")
                {
                    CoinStacking(1);
                }
                else if (target.tag == "betSlot3")
                {
                    CoinStacking(2);
                }

                Debug.Log("CoinsToTal : " + coinsTotal);
                Debug.Log("grandTotal : " + grandTotal);

                Delayed.Function(() =>
                {
                    run = true;
                }, 0.3f);
            }
        }

        /// <summary>
        /// Maps a coin tag to its bet value by this table: for example, 100Coin returns 20 and
        /// 5KCoin returns 500. Unknown tags return 0, which CoinStacking accepts at no cost.
        /// </summary>
        public double CoinValue(string tag)
        {
            if (tag == "500Coin")
            {
                return 100;
            }
            else if (tag == "5KCoin")
            {
                return 500;

            }
            else if (tag == "1KCoin")
            {
                return 200;

            }
            else if (tag == "100Coin")
            {
                return 20;

            }
            else if (tag == "200Coin")
            {
                return 50;

            }
            else if (tag == "25Coin")
            {
                return 10;

            }
            return 0;

        }

        /// <summary>
        /// Maps a coin tag to AddCoin.CoinPrefabs, with the 25, 100, 200, 500, 1K and 5K coins at
        /// indices 0 to 5. Returns null for an unknown tag.
        /// </summary>
        private GameObject CoinPrefab(string tag)
        {
            if (tag == "500Coin")
            {
                return AddCoin.Instance.CoinPrefabs[3];
            }
            else if (tag == "5KCoin")
            {
                return AddCoin.Instance.CoinPrefabs[5];

            }
            else if (tag == "1KCoin")
            {
                return AddCoin.Instance.CoinPrefabs[4];

            }
            else if (tag == "100Coin")
            {
                return AddCoin.Instance.CoinPrefabs[1];

            }
            else if (tag == "200Coin")
            {
                return AddCoin.Instance.CoinPrefabs[2];

            }
            else if (tag == "25Coin")
            {
                return AddCoin.Instance.CoinPrefabs[0];

            }

            return null;
        }


        /// <summary>
        /// Places one selected coin on slot index if the balance covers its value; otherwise it
        /// shows the insufficient-amount panel and changes nothing. With real_money 30 and a
        /// 100Coin (value 20), the coin is placed and 10 remains, so the next such click fails.
        /// </summary>
        public void CoinStacking(int index)
        {
            double value = CoinValue(coinPrefab.tag);

            if (BlackJackStatics.real_money >= value)
            {
                // A new coin aims 1 unit above the current top coin, or 0.5 above the slot when
                // the stack is empty. With the slot at y 200, the first coin aims for 200.5 and
                // the next for the first coin's y plus 1.
                if (lastGo[index] != null)
                {
                    Ypos[index] = lastGo[index].transform.position.y + 1f;

                }
                else if (lastGo[index] == null)
                {
                    Ypos[index] = target.transform.position.y + 0.5f;

                }

                GameObject go = Instantiate(coinPrefab, startTransform, Quaternion.identity);
                // Parenting with worldPositionStays false and copying the slot's anchors keeps the
                // coin laid out in the slot's canvas space.
                go.transform.SetParent(target.transform, false);
                go.GetComponent<RectTransform>().anchorMin = target.GetComponent<RectTransform>().anchorMin;
                go.GetComponent<RectTransform>().anchorMax = target.GetComponent<RectTransform>().anchorMax;

                // Only y changes from coin to coin: x and z keep the inspector's endTransform
                // values, and the result is written back to the field.
                endTransform = new Vector3(this.endTransform.x, Ypos[index], this.endTransform.z);

                // Moves the coin to its stack height over 0.1 s while changing its scale, with no
                // rotation.
                CardAnimPositions.Instance.CoinAnimations(go, startTransform, endTransform, startScaleForCard, endScaleForCard, new Vector3(0, 0, 0), new Vector3(0, 0, 0), 0.1f);

                lastGo[index] = go;

                betSlots[index].coinStack.Add(go);
                betTotalAmount[index] += value;
                coinsTotal += value;
                grandTotal += value;

                // After 0.2 s, once the coin has landed, the slot's stack may be collapsed.
                Delayed.Function(() =>
                {
                    CoinDestroy(index);
                }, 0.2f);

                // The balance drops by the same value that was just added to all three totals.
                BlackJackStatics.real_money -= value;
            }
            else if (BlackJackStatics.real_money < value)
            {
                ConditionalUI.Instance.InSufficientAmount.SetActive(true);
            }


        }


        /// <summary>
        /// Used by CoinDestroy to place a coin of the given prefab on slot index with a 0 s
        /// animation. It leaves the totals and balance alone, so a collapsed stack keeps its
        /// recorded value.
        /// </summary>
        private void CoinStacking(int index, GameObject coinPrefab)
        {
            if (lastGo[index] != null)
            {
                Ypos[index] = lastGo[index].transform.position.y + 1f;

            }
            else if (lastGo[index] == null)
            {
                Ypos[index] = target.transform.position.y + 0.5f;

            }

            GameObject go = Instantiate(coinPrefab, startTransform, Quaternion.identity);
            go.transform.SetParent(target.transform, false);
            go.GetComponent<RectTransform>().anchorMin = target.GetComponent<RectTransform>().anchorMin;
            go.GetComponent<RectTransform>().anchorMax = target.GetComponent<RectTransform>().anchorMax;

            CardAnimPositions.Instance.CoinAnimations(go, startTransform, new Vector3(this.endTransform.x, Ypos[index], this.endTransform.z), startScaleForCard, endScaleForCard, new Vector3(0, 0, 0), new Vector3(0, 0, 0), 0.0f);

            lastGo[index] = go;

            betSlots[index].coinStack.Add(go);
        }

        /// <summary>
        /// Only forgets the stacking height. Coin objects and betSlots lists stay as they are, and
        /// the next coin lands at the slot's base.
        /// </summary>
        public void resetSlot(int index)
        {
            Ypos[index] = 0;
            lastGo[index] = null;
        }


        /// <summary>
        /// When target has 4 or more children, replaces slot index's whole stack with a single coin
        /// matching the top coin's tag. The amounts in betTotalAmount stay unchanged.
        /// </summary>
        private void CoinDestroy(int index)
        {
            if (Instance.target.transform.childCount >= 4)
            {
                // Needs a nonempty stack. The most recently added coin decides which prefab
                // replaces the stack.
                GameObject topCoin = betSlots[index].coinStack[betSlots[index].coinStack.Count - 1];

                foreach (GameObject coin in betSlots[index].coinStack)
                {
                    if (coin != topCoin)
                    {
                        Destroy(coin);
                    }
                }

                // Reset first so the replacement coin starts at the slot's base height.
                resetSlot(index);
                GameObject prefab = CoinPrefab(topCoin.tag);

                Destroy(topCoin);

                // The list drops the destroyed objects before the replacement is added, which
                // leaves one entry.
                betSlots[index].coinStack.Clear();
                CoinStacking(index, prefab);
            }
        }

        /// <summary>
        /// Resets all three slots' heights, lets ConditionalUI reset its own state, and reopens
        /// CoinTravel input. Coin objects and totals are not changed here.
        /// </summary>
        public void CleanBetSlots()
        {
            resetSlot(0);
            resetSlot(1);
            resetSlot(2);
            ConditionalUI.Instance.ClearAllReset();
            run = true;
        }

        /// <summary>
        /// Hides every coin in all three stacks without destroying any, so rebetCoinTrue can show
        /// the same objects again.
        /// </summary>
        public void rebetCoinFalse()
        {
            foreach (GameObject coin in betSlots[0].coinStack)
            {
                Debug.Log("rebetCoinFalse coin.tag : " + coin.tag);
                coin.SetActive(false);
            }

            foreach (GameObject coin in betSlots[1].coinStack)
            {
                Debug.Log("rebetCoinFalse coin.tag : " + coin.tag);
                coin.SetActive(false);
            }

            foreach (GameObject coin in betSlots[2].coinStack)
            {
                Debug.Log("rebetCoinFalse coin.tag : " + coin.tag);
                coin.SetActive(false);
            }
        }

        /// <summary>
        /// Reverses rebetCoinFalse by reactivating every coin still listed in the three stacks.
        /// </summary>
        public void rebetCoinTrue()
        {
            Debug.Log("e rebetCoinTrue() ");

            foreach (GameObject coin in betSlots[0].coinStack)
            {
                Debug.Log("rebetCoinTrue coin.tag : " + coin.tag);
                coin.SetActive(true);
            }

            foreach (GameObject coin in betSlots[1].coinStack)
            {
                Debug.Log("rebetCoinTrue coin.tag : " + coin.tag);
                coin.SetActive(true);
            }

            foreach (GameObject coin in betSlots[2].coinStack)
            {
                Debug.Log("rebetCoinTrue coin.tag : " + coin.tag);
                coin.SetActive(true);
            }
        }

        /// <summary>
        /// Maps a coin object's tag to the matching inspector coin field, for example 500Coin to
        /// Coin500. Returns null for any other tag.
        /// </summary>
        public GameObject ReturnPrefabOnTagBasis(GameObject go)
        {
            if (go.tag == "500Coin")
            {
                return Coin500;

            }
            else if (go.tag == "5KCoin")
            {
                return Coin5K;


            }
            else if (go.tag == "1KCoin")
            {
                return Coin1K;


            }
            else if (go.tag == "100Coin")
            {
                return Coin100;


            }
            else if (go.tag == "200Coin")
            {
                return Coin200;


            }
            else if (go.tag == "25Coin")
            {
                return Coin25;


            }
            return null;
        }
    }
}
