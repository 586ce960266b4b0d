/*
 * Runs the betting screen of a timed baccarat table. It listens to bet events from BaccaratBets
 * and draws a stack of chip images on the player, banker and tie areas, keeping the total, balance
 * and button states in step. Each new bet adds one chip above the last, and a static reference
 * transform per area tracks that top chip. Once an area holds more than four chips, its stack is
 * rebuilt from the area total, taking the largest denominations first. Server calls through
 * BaccaratHandlers fill in the bet limits, history rows and user balance, and write into the
 * shared backendData and UserStatics. A countdown coroutine shows timed banners, and when it ends
 * it can allocate cards and then save and clear the bets.
 */
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace BaccaratTimer
{
    /// <summary>
    /// Many fields are static, so their values outlive a scene reload and are shared by every
    /// GameUI. Start, OnBetsClear and reInitialise reset the stack references.
    /// </summary>
    public class GameUI : MonoBehaviour
    {
        /// <summary>
        /// Cache for _GameUIInstance. It is filled on first access by a scene search, not assigned
        /// by this component itself.
        /// </summary>
        private static GameUI instance = null;
        public bool allowCoinInstance = true;
        public bool executeEvents = true;
        public bool infoPanelAllowed = true;
        public bool previousBet = false;
        public bool timeStamp = true;
        public GameObject playObject;
        public GameObject winObejct;
        public Text playObjectText;
        public Text winObjectText;

        public GameObject coinPrefab;
        public Transform playerCoinParent;
        public Transform bankerCoinParent;
        public Transform tieCoinParent;
        /// <summary>
        /// These hold the top chip of each stack, and the next chip is placed one unit above it.
        /// They point back to the parent transforms after a clear or reInitialise, so stacks
        /// restart at the base.
        /// </summary>
        private static Transform refPlayerCoinPos;
        private static Transform refBankerCoinPos;
        private static Transform refTieCoinPos;
        public Text[] updatedPlayText;
        public Text[] updatedplayerAmount;
        public Sprite[] sprites;

        public GameObject PlayerScore;
        public GameObject BankerScore;
        public Text PlayerScoreText;
        public Text BankerScoreText;
        public GameObject[] WinnerGameObjectPositions;
        public GameObject[] playerCardParent;
        public GameObject[] bankerCardParent;
        public Text playerBalance;
        public Text playerWin;
        public static double Balance;

        public double _playerAmount = 0;
        public double _bankerAmount = 0;
        public double _tieAmount = 0;
        public Sprite DoubleActiveSprite;
        public Sprite ClearActiveSprite;
        public Sprite RepeatSpriteSelection;
        public Sprite RepeatInActiveSprite;
        public Sprite DoubleInActiveSprite;
        public Sprite ClearInActiveSprite;
        public Text timerText;
        public static int timer;

        public GameObject Deal;
        public GameObject Double;
        public GameObject Clear;
        public GameObject Repeat;
        public Text playText;
        public GameObject PlayerWin;
        public GameObject BankerWin;
        public GameObject ObjectToBeInstantiate;

        public string winnerName;

        public bool betStatus;
        public GameObject PlayerMask;
        public GameObject BankerMask;
        public GameObject TieMask;

        /// <summary>
        /// These flags are set true whenever the total bet is positive. InactiveObjects and
        /// reInitialise set them false, and Start also clears executeRepeat.
        /// </summary>
        public bool executeDeal;
        public bool executeDoble;
        public bool executeClear;
        public bool executeRepeat;

        public bool winExecutedOnce = false;

        public GameObject itemParent;
        public GameObject item;
        public Text item1;
        public Text item2;
        public Text item3;
        public Text item4;
        public Text playTotal;
        public Text winTotal;
        public Text MinText;
        public Text MaxText;
        public GameObject[] Sounds;

        public static int[] PlayerCardIndex = new int[5];
        public static int[] BankerCardIndex = new int[5];
        public static int[] PlayerScoreValue = new int[4];
        public static int[] BankerScoreValue = new int[4];
        public static int PlayerCardIndexCOunt = 0;
        public static int BankerCardIndexCOunt = 0;

        /// <summary>
        /// Maps a chip value to its sprite. Start fills it, and the CoinCalculation methods walk it
        /// to split a total into chips.
        /// </summary>
        public Dictionary<int, Sprite> SpriteUpdate = new Dictionary<int, Sprite>();

        public GameObject alertPanel;
        public Text alertPanelText1;
        public Text alertPanelText2;
        public GameObject lessSufficientBalance;
        public GameObject exitPanel;
        public GameObject infoPanel;
        public GameObject rulesPanel;
        public GameObject historyPanel;
        public Image rules;
        public Image history;
        public Sprite ruleSelectionOnn;
        public Sprite ruleSelectionOff;
        public Sprite historySelectionOnn;
        public Sprite historySelectionOff;
        public GameObject soundOn;
        public GameObject soundOff;
        public GameObject redInfo;
        public GameObject redSound;
        public bool userRemoved;
        public string playerName;
        public GameObject noMoreBets;
        public GameObject lastChance;
        public GameObject placeYourBets;
        public bool lastChance_bool;
        public bool noMoreBets_bool;

        public static GameUI _GameUIInstance
        {
            get
            {
                // FindObjectOfType returns null when no active GameUI exists. The cache then stays
                // empty and the next access searches again.
                if (instance == null)
                {
                    instance = GameObject.FindObjectOfType<GameUI>();
                }
                return instance;
            }
        }

        void OnEnable()
        {
            // Each subscription here is paired with an unsubscribe in OnDisable. A disabled screen
            // stops reacting to bet changes, and re-enabling does not double the handlers.
            BaccaratBets.GetCategory(BetType.Player).betsUpdated += OnPlayerBetsUpdated;
            BaccaratBets.GetCategory(BetType.banker).betsUpdated += OnBankerBetsUpdated;
            BaccaratBets.GetCategory(BetType.Tie).betsUpdated += OnTieBetsUpdated;
            BaccaratBets.OnBetsClear += OnBetsClear;
            // Sound counts as on when the key exists at all. Its stored value is never read, and
            // OnSoundbuttonClick toggles sound by setting or deleting the key.
            if (PlayerPrefs.HasKey("sound"))
            {
                soundOn.SetActive(true);
                soundOff.SetActive(false);
            }
            else
            {
                soundOn.SetActive(false);
                soundOff.SetActive(true);
            }

            // Asks the server for the table limits, which onMinSuccess writes to backendData and
            // the MIN and MAX labels. The session info request that follows passes no callbacks.
            BaccaratHandlers.BetInfoHandler(onMinSuccess, onMinFail);
            BaccaratHandlers.GetCurrentSessionInfoHandler(GameStatics.BaccaratTimer_Client_Id, GameStatics.BaccaratTimer_Id, null, null);
        }

        IEnumerator setObjectFalse(float time)
        {
            // After the delay this hides all three banners, not only the one whose display started
            // this coroutine.
            yield return new WaitForSeconds(time);

            if (placeYourBets.activeSelf)
            {
                placeYourBets.SetActive(false);
            }
            if (noMoreBets.activeSelf)
            {
                noMoreBets.SetActive(false);
            }
            if (lastChance.activeSelf)
            {
                lastChance.SetActive(false);
            }
        }

        void OnDisable()
        {
            BaccaratBets.GetCategory(BetType.Player).betsUpdated -= OnPlayerBetsUpdated;
            BaccaratBets.GetCategory(BetType.banker).betsUpdated -= OnBankerBetsUpdated;
            BaccaratBets.GetCategory(BetType.Tie).betsUpdated -= OnTieBetsUpdated;
            BaccaratBets.OnBetsClear -= OnBetsClear;
        }

        /// <summary>
        /// Static flag set by every bet update and by reInitialise. Nothing in this class clears
        /// it.
        /// </summary>
        public static bool modified = false;

        // Start is called before the first frame update
        void Start()
        {
            Application.runInBackground = true;
            // Keys are added from largest to smallest. The CoinCalculation methods take the first
            // key that fits, so they depend on walking the entries in this order. Start needs at
            // least five sprites, and Add throws on a repeated key.
            SpriteUpdate.Add(5000, sprites[4]);
            SpriteUpdate.Add(2000, sprites[3]);
            SpriteUpdate.Add(1000, sprites[2]);
            SpriteUpdate.Add(500, sprites[1]);
            SpriteUpdate.Add(100, sprites[0]);
            refPlayerCoinPos = playerCoinParent.transform;
            refBankerCoinPos = bankerCoinParent.transform;
            refTieCoinPos = tieCoinParent.transform;
            // The buttons start disabled and the panels hidden only when no bet is held; otherwise
            // they keep their scene state.
            if (BaccaratBets.GetTotalBet() <= 0)
            {
                Repeat.GetComponent<Image>().sprite = RepeatInActiveSprite;
                Double.GetComponent<Image>().sprite = DoubleInActiveSprite;
                Clear.GetComponent<Image>().sprite = ClearInActiveSprite;
                executeRepeat = false;
                executeDeal = false;
                executeDoble = false;
                executeClear = false;
                winExecutedOnce = false;
                infoPanel.SetActive(false);
                rulesPanel.SetActive(false);
                historyPanel.SetActive(false);
            }
            // PlayerWin and BankerWin are hidden inside the loop, so they are hidden only when the
            // array has at least one entry.
            for (int a = 0; a < WinnerGameObjectPositions.Length; a++)
            {
                WinnerGameObjectPositions[a].SetActive(false);
                PlayerWin.SetActive(false);
                BankerWin.SetActive(false);
            }
        }

        public GameObject inProgressPopUp;
        public  DealScript _dealScriptObj;
        /// <summary>
        /// Compared with 3 when the countdown ends; cards are dealt and the bets saved only at that
        /// value.
        /// </summary>
        public static int _count = 0;
        public Transform coinPosition;
        public Transform coinPositionBanker;
        public Transform coinPositionTie;

        /// <summary>
        /// Ticks once a second, counting backendData.betPlacedTime down. The value is shown and
        /// then decremented, so the checks for 10 and 5 fire while 11 and 6 are on screen. Starting
        /// at 12, for example, the screen shows 12, then 11 at the moment the last-chance banner
        /// appears.
        /// </summary>
        private IEnumerator CountDown()
        {

            while (backendData.betPlacedTime >= 0)
            {
                // Writes through the shared instance, so the countdown text goes to whichever
                // GameUI _GameUIInstance found.
                _GameUIInstance.timerText.text = backendData.betPlacedTime.ToString();
                backendData.betPlacedTime--;

                if (backendData.betPlacedTime == 10)
                {
                    lastChance.SetActive(true);
                    StartCoroutine(setObjectFalse(3f));
                    // The auto-bet runs at the last-chance moment, five ticks before the
                    // no-more-bets banner.
                    _dealScriptObj.AutoBetCall();
                }
                if (backendData.betPlacedTime == 5)
                {
                    _GameUIInstance.noMoreBets.SetActive(true);
                    StartCoroutine(setObjectFalse(3f));
                }

                // The loop exits once 0 has been shown and the value has dropped to -1.
                yield return new WaitForSeconds(1);
            }
            // The loop ends with betPlacedTime below zero. Dealing and saving the last bets need the
            // count to be exactly 3 as well. Cards are allocated before the bets are saved and
            // cleared.
            if (backendData.betPlacedTime < 0 && _count == 3)
            {
                CardAnimPositions._card.allocateCard();
                BaccaratBets.SaveLastBets();
                BaccaratBets.ClearAllBets();
            }
        }

        public void GetCurrentSessionInfoHandlerFailure(string error)
        {
            Debug.Log("GetCurrentSessionInfoHandlerFailure Error --------------->" + error);
        }

        public void setMaskDisable()
        {
            _GameUIInstance.PlayerMask.SetActive(false);
            _GameUIInstance.BankerMask.SetActive(false);
            _GameUIInstance.TieMask.SetActive(false);
        }

        public void onMinSuccess(SFSObject dataObj, Room room)
        {
            // The limits are stored as ints in the shared backendData before the labels are
            // written.
            backendData.minBet = dataObj.GetInt("minBet");
            backendData.maxBet = dataObj.GetInt("maxBet");
            _GameUIInstance.MinText.text = "MIN: " + backendData.minBet;
            _GameUIInstance.MaxText.text = "MAX: " + backendData.maxBet;
        }

        public void onMinFail(string error) { Debug.Log("BetInfoHandlerFailure Error----------------> " + error); }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Escape only opens the exit panel; leaving the table happens through exit.
                exitPanel.SetActive(true);
            }
        }

        public void exit()
        {
            // Pending GameClock events are cleared before the lobby scene starts loading in the
            // background.
            GameClock.RemoveAllEvents();
            SceneManager.LoadSceneAsync(GameStatics.LobbyScene);
        }

        void UserLeaveonSuccess(SFSObject dataObj, Room room)
        {
            Debug.Log("No error , succesfully called ");
            userRemoved = dataObj.GetBool("userRemoved");
            playerName = dataObj.GetUtfString("playerName");
        }

        void UserLeaveonFailure(string error)
        {
            Debug.Log("error  " + error);
        }

        public void AlertOkButton()
        {
            alertPanel.SetActive(false);
        }
        public void lessSufficientBalanceOkButton()
        {
            lessSufficientBalance.SetActive(false);
        }

        public void OnSoundbuttonClick()
        {
            if (soundOn.activeSelf)
            {
                soundOn.SetActive(false);
                soundOff.SetActive(true);
                // Bet sounds check only HasKey, so deleting the key silences them.
                PlayerPrefs.DeleteKey("sound");
                Debug.Log("soundOn Active" + soundOn);
                Debug.Log("soundOff Active" + soundOff);
            }
            else
            {
                soundOn.SetActive(true);
                soundOff.SetActive(false);
                PlayerPrefs.SetString("sound", "true");
                Debug.Log("soundOn Active" + soundOn);
                Debug.Log("soundOff Active" + soundOff);
            }
        }

        public void OnCrossButton()
        {
            infoPanel.SetActive(false);
            rulesPanel.SetActive(false);
            historyPanel.SetActive(false);
        }

        public void OnInfoClick()
        {
            Debug.Log("OnInfoClick()");
            // When infoPanelAllowed is false the click does nothing. reInitialise sets it back to
            // true when no bet is held.
            if (infoPanelAllowed)
            {
                // The info panel always opens on the rules tab, with the tab sprites set to match.
                infoPanel.SetActive(true);
                rulesPanel.SetActive(true);
                rules.sprite = ruleSelectionOnn;
                history.sprite = historySelectionOff;
                historyPanel.SetActive(false);
            }
        }

        public void OnRulesClick()
        {
            Debug.Log("OnRulesClick()");
            rulesPanel.SetActive(true);
            rules.sprite = ruleSelectionOnn;
            history.sprite = historySelectionOff;
            historyPanel.SetActive(false);
        }

        public void OnHistoryClick()
        {
            Debug.Log("OnHistoryClick()");
            rulesPanel.SetActive(false);
            historyPanel.SetActive(true);
            rules.sprite = ruleSelectionOff;
            history.sprite = historySelectionOnn;
            // History rows are filled only when this request returns, in OnBaccaratHistorySuccess.
            BaccaratHandlers.BaccaratHistoryHandler(GameStatics.BaccaratTimer_Client_Id, GameStatics.BaccaratTimer_Id, OnBaccaratHistorySuccess, OnBaccaratHistoryFail);
        }

        void OnBaccaratHistorySuccess(SFSObject objOut, Room room)
        {
            backendData.history_message = objOut.GetUtfString("message");
            backendData.history_dbResult = objOut.GetBool("dbResult");
            // gameIdHistory, betHistory and winHistory are used as parallel arrays. The row loop
            // indexes all three with the same i, so the bet and win arrays need at least as many
            // entries as the ids.
            backendData.gameIdHistory = objOut.GetUtfStringArray("gameIdHistory");
            backendData.betHistory = objOut.GetDoubleArray("betHistory");
            backendData.winHistory = objOut.GetDoubleArray("winHistory");
            backendData.totalBetHistory = objOut.GetDouble("totalBetHistory");
            backendData.totalWinHistory = objOut.GetDouble("totalWinHistory");

            if (backendData.gameIdHistory != null && backendData.gameIdHistory.Length > 0)
            {
                Debug.Log("backendData.gameIdHistory----------" + backendData.gameIdHistory[0]);
            }
            Debug.Log("backendData.BetHistory ----------" + backendData.betHistory);
            Debug.Log("backendData.winHistory---------" + backendData.winHistory);
            Debug.Log("backendData.totalBetHistory -----------" + backendData.totalBetHistory);
            Debug.Log("backendData.totalWinHistory --------------" + backendData.totalWinHistory);

            // Counts down to 1, so the child at index 0 is kept and every later row is destroyed.
            // Destroy takes effect at the end of the frame, so the new rows below are added while
            // the old ones still exist.
            for (int i = itemParent.transform.childCount - 1; i > 0; i--)
            {
                Destroy(itemParent.transform.GetChild(i).gameObject);
            }

            int index = 0;
            for (int i = 0; i < backendData.gameIdHistory.Length; i++)
            {
                Debug.Log("i ===== > " + i);
                // The four Text fields are written before item is cloned, once per row, and the
                // first column numbers the rows from 1.
                item1.text = (index + 1).ToString();
                Debug.Log("--------- " + "backendData.sessionIdHistory[i] " + backendData.gameIdHistory[i]);
                item2.text = backendData.gameIdHistory[i];
                item3.text = (backendData.betHistory[i]).ToString();
                item4.text = (backendData.winHistory[i]).ToString();
                GameObject result = Instantiate(item);
                // Passing false keeps the template's local layout under the new parent instead of
                // its world position.
                result.transform.SetParent(itemParent.transform, false);
                result.SetActive(true);
                Debug.Log("GameObect Created" +  result);
                index++;
            }
            playTotal.text = backendData.totalBetHistory.ToString();
            winTotal.text = backendData.totalWinHistory.ToString();
        }

        void OnBaccaratHistoryFail(string error)
        {
            Debug.Log(error);
        }

        void OnPlayerBetsUpdated()
        {
            // modified is set even when the bet drops to zero.
            modified = true;
            // A zero or negative total draws no chip, but the labels and stacks are still
            // refreshed.
            if (BaccaratBets.GetCategory(BetType.Player).TotalBet <= 0)
            {
                Debug.Log("bet have zero amount!!");
                OnTotalBetsUpdated();
                return;
            }

            if (PlayerPrefs.HasKey("sound"))
            {
                AudioPlayer.PlaySFX("bet", 0f);
            }

            GameObject uiBet = GameObject.Instantiate(coinPrefab);
            uiBet.transform.SetParent(playerCoinParent, false);
            uiBet.GetComponent<Image>().sprite = Coins.selectedCoinImage;
            // The chip takes the currently selected coin sprite and sits one unit above the
            // current top chip, then becomes the new top in refPlayerCoinPos. Its label shows the
            // area's running total, not the value of this one chip.
            uiBet.transform.position = new Vector3(refPlayerCoinPos.transform.position.x, refPlayerCoinPos.transform.position.y + 1, refPlayerCoinPos.transform.position.z);
            uiBet.transform.GetChild(0).GetComponent<Text>().text = BaccaratBets.GetCategory(BetType.Player).TotalBet.ToString();
            uiBet.SetActive(true);
            refPlayerCoinPos = uiBet.transform;
            // This call may rebuild the stack if it now holds more than four chips.
            OnTotalBetsUpdated();
        }

        /// <summary>
        /// Destroys the player chips from child index 1 onward, except the one at index number;
        /// child 0 is never touched. Destroy is deferred to the end of the frame, so childCount and
        /// the indices do not shift during the loop.
        /// </summary>
        public void DestroyObject(int number)
        {
            for (int i = 1; i < playerCoinParent.transform.childCount; i++)
            {
                if (i == number)
                {
                    Debug.Log("other number");
                }
                else
                {
                    Destroy(playerCoinParent.transform.GetChild(i).gameObject);
                }
            }
        }

        /// <summary>
        /// Same steps as OnPlayerBetsUpdated, applied to the banker area and its stack reference.
        /// </summary>
        void OnBankerBetsUpdated()
        {
            modified = true;
            if (BaccaratBets.GetCategory(BetType.banker).TotalBet <= 0)
            {
                Debug.Log("bet have zero amount!!");
                OnTotalBetsUpdated();
                return;
            }

            if (PlayerPrefs.HasKey("sound"))
            {
                AudioPlayer.PlaySFX("bet", 0f);
            }

            GameObject uiBet = GameObject.Instantiate(coinPrefab);
            uiBet.transform.SetParent(bankerCoinParent, false);
            uiBet.GetComponent<Image>().sprite = Coins.selectedCoinImage;
            uiBet.transform.position = new Vector3(refBankerCoinPos.transform.position.x, refBankerCoinPos.transform.position.y + 1, refBankerCoinPos.transform.position.z);
            uiBet.transform.GetChild(0).GetComponent<Text>().text = BaccaratBets.GetCategory(BetType.banker).TotalBet.ToString();
            uiBet.SetActive(true);
            refBankerCoinPos = uiBet.transform;
            OnTotalBetsUpdated();
        }

        /// <summary>
        /// Same steps for the tie area. Here the sprite is set after the position, which gives the
        /// same result.
        /// </summary>
        void OnTieBetsUpdated()
        {
            modified = true;
            if (BaccaratBets.GetCategory(BetType.Tie).TotalBet <= 0)
            {
                Debug.Log("bet have zero amount!!");
                OnTotalBetsUpdated();
                return;
            }

            if (PlayerPrefs.HasKey("sound"))
            {
                AudioPlayer.PlaySFX("bet", 0f);
            }

            GameObject uiBet = GameObject.Instantiate(coinPrefab);
            uiBet.transform.SetParent(tieCoinParent, false);
            uiBet.transform.position = new Vector3(refTieCoinPos.transform.position.x, refTieCoinPos.transform.position.y + 1, refTieCoinPos.transform.position.z);
            uiBet.GetComponent<Image>().sprite = Coins.selectedCoinImage;
            uiBet.transform.GetChild(0).GetComponent<Text>().text = BaccaratBets.GetCategory(BetType.Tie).TotalBet.ToString();
            uiBet.SetActive(true);
            refTieCoinPos = uiBet.transform;
            OnTotalBetsUpdated();
        }


        /// <summary>
        /// Refreshes every total and balance label and compacts tall stacks, then enables Double
        /// and Clear when any bet is held. Nothing here disables them when the total falls to zero;
        /// InactiveObjects and reInitialise do that.
        /// </summary>
        public void OnTotalBetsUpdated()
        {
            for (int a = 0; a < updatedPlayText.Length; a++)
            {
                updatedPlayText[a].text = BaccaratBets.GetTotalBet().ToString();
            }

            for (int b = 0; b < updatedplayerAmount.Length; b++)
            {
                updatedplayerAmount[b].text = BaccaratBets.getPlayerBalance.ToString();
            }
            DestroyOnBetType();

            if (BaccaratBets.GetTotalBet() > 0)
            {
                Repeat.SetActive(true);
                // Repeat is shown but keeps its inactive sprite, and executeRepeat is left
                // unchanged.
                Repeat.GetComponent<Image>().sprite = RepeatInActiveSprite;
                Double.GetComponent<Image>().sprite = DoubleActiveSprite;
                Clear.GetComponent<Image>().sprite = ClearActiveSprite;
                executeDeal = true;
                executeDoble = true;
                executeClear = true;
            }
        }

        void OnBetsClear()
        {
            // Destroy is deferred, so iterating by index up to childCount removes every chip in a
            // single pass.
            for (int i = 0; i < playerCoinParent.transform.childCount; i++)
            {
                Destroy(playerCoinParent.GetChild(i).gameObject);
            }
            for (int i = 0; i < bankerCoinParent.transform.childCount; i++)
            {
                Destroy(bankerCoinParent.GetChild(i).gameObject);
            }
            for (int i = 0; i < tieCoinParent.transform.childCount; i++)
            {
                Destroy(tieCoinParent.GetChild(i).gameObject);
            }
            // The stack references return to the parents, so the next bet starts a fresh stack at
            // the base.
            refPlayerCoinPos = playerCoinParent.transform;
            refBankerCoinPos = bankerCoinParent.transform;
            refTieCoinPos = tieCoinParent.transform;
        }


        /// <summary>
        /// For each area holding more than four chips, destroys them all and redraws the area total
        /// as chips, largest values first.
        /// </summary>
        private void DestroyOnBetType()
        {
            int totalChildPlayer = playerCoinParent.transform.childCount;
            int totalChildBanker = bankerCoinParent.transform.childCount;
            int totalChildTie = tieCoinParent.transform.childCount;

            if (totalChildPlayer > 4)
            {
                for (int i = 0; i < playerCoinParent.transform.childCount; i++)
                {
                    Debug.Log("-------------------11111111111111111111111-----------------------------------" + playerCoinParent.transform.childCount);
                    Destroy(playerCoinParent.transform.GetChild(i).gameObject);
                }
                // The rebuild cursor starts at the parent transform, so the new stack begins at
                // the base while the old chips are removed at frame end.
                double amount = BaccaratBets.GetCategory(BetType.Player).TotalBet;
                coinPosition = playerCoinParent.transform;
                CoinCalculation(amount);
            }

            if (totalChildBanker > 4)
            {
                for (int i = 0; i < bankerCoinParent.transform.childCount; i++)
                {
                    Debug.Log("-------------------11111111111111111111111-----------------------------------" + bankerCoinParent.transform.childCount);
                    Destroy(bankerCoinParent.transform.GetChild(i).gameObject);
                }
                double amount = BaccaratBets.GetCategory(BetType.banker).TotalBet;
                coinPositionBanker = bankerCoinParent.transform;
                CoinCalculationBanker(amount);
            }

            if (totalChildTie > 4)
            {
                for (int i = 0; i < tieCoinParent.transform.childCount; i++)
                {
                    Debug.Log("-------------------11111111111111111111111-----------------------------------" + tieCoinParent.transform.childCount);
                    Destroy(tieCoinParent.transform.GetChild(i).gameObject);
                }
                double amount = BaccaratBets.GetCategory(BetType.Tie).TotalBet;
                coinPositionTie = tieCoinParent.transform;
                CoinCalculationTie(amount);
            }
        }

        /// <summary>
        /// Places one chip per call. The first SpriteUpdate key not above amt is subtracted, a chip
        /// with that sprite is stacked one unit above coinPosition, and the method recurses on the
        /// rest. For 2600, 2000 leaves 600, 500 leaves 100 and 100 leaves 0, so three chips are
        /// drawn. Each chip's label shows the full player total.
        /// </summary>
        public void CoinCalculation(double amt)
        {
            double remainder = 0;
            foreach (KeyValuePair<int, Sprite> s in SpriteUpdate)
            {
                remainder = amt - s.Key;
                if (remainder >= 0)
                {
                    amt = remainder;
                    GameObject uiBet = GameObject.Instantiate(coinPrefab);
                    uiBet.transform.SetParent(playerCoinParent, false);
                    uiBet.transform.position = new Vector3(coinPosition.transform.position.x, coinPosition.transform.position.y + 1, coinPosition.transform.position.z);
                    uiBet.GetComponent<Image>().sprite = s.Value;
                    uiBet.transform.GetChild(0).GetComponent<Text>().text = BaccaratBets.GetCategory(BetType.Player).TotalBet.ToString();
                    uiBet.SetActive(true);
                    coinPosition = uiBet.transform;
                    // refPlayerCoinPos follows the new top chip, so later single bets stack on the
                    // rebuilt chips.
                    refPlayerCoinPos = uiBet.transform;
                    break;
                }
            }
            // The recursion stops once the remainder reaches zero.
            if (amt > 0)
            {
                CoinCalculation(amt);
            }
        }


        /// <summary>
        /// Same largest-first split as CoinCalculation, for the banker area, with
        /// coinPositionBanker as the cursor.
        /// </summary>
        public void CoinCalculationBanker(double amt)
        {
            double remainder = 0;
            foreach (KeyValuePair<int, Sprite> s in SpriteUpdate)
            {
                remainder = amt - s.Key;
                if (remainder >= 0)
                {
                    amt = remainder;
                    GameObject uiBet = GameObject.Instantiate(coinPrefab);
                    uiBet.transform.SetParent(bankerCoinParent, false);
                    uiBet.transform.position = new Vector3(coinPositionBanker.transform.position.x, coinPositionBanker.transform.position.y + 1, coinPositionBanker.transform.position.z);
                    uiBet.GetComponent<Image>().sprite = s.Value;
                    uiBet.transform.GetChild(0).GetComponent<Text>().text = BaccaratBets.GetCategory(BetType.banker).TotalBet.ToString();
                    uiBet.SetActive(true);
                    coinPositionBanker = uiBet.transform;
                    refBankerCoinPos = uiBet.transform;
                    break;
                }
            }
            if (amt > 0)
            {
                CoinCalculationBanker(amt);
            }
        }

        /// <summary>
        /// Same split for the tie area, with coinPositionTie as the cursor.
        /// </summary>
        public void CoinCalculationTie(double amt)
        {
            double remainder = 0;
            foreach (KeyValuePair<int, Sprite> s in SpriteUpdate)
            {
                remainder = amt - s.Key;
                if (remainder >= 0)
                {
                    amt = remainder;
                    GameObject uiBet = GameObject.Instantiate(coinPrefab);
                    uiBet.transform.SetParent(tieCoinParent, false);
                    uiBet.transform.position = new Vector3(coinPositionTie.transform.position.x, coinPositionTie.transform.position.y + 1, coinPositionTie.transform.position.z);
                    uiBet.GetComponent<Image>().sprite = s.Value;
                    uiBet.transform.GetChild(0).GetComponent<Text>().text = BaccaratBets.GetCategory(BetType.Tie).TotalBet.ToString();
                    uiBet.SetActive(true);
                    coinPositionTie = uiBet.transform;
                    refTieCoinPos = uiBet.transform;
                    break;
                }
            }
            if (amt > 0)
            {
                CoinCalculationTie(amt);
            }
        }

        /// <summary>
        /// Greys out Double and Clear and clears the deal, double and clear flags. Repeat stays
        /// visible with its inactive sprite.
        /// </summary>
        public void InactiveObjects()
        {
            Double.GetComponent<Image>().sprite = DoubleInActiveSprite;
            Clear.GetComponent<Image>().sprite = ClearInActiveSprite;
            Repeat.SetActive(true);
            Repeat.GetComponent<Image>().sprite = RepeatInActiveSprite;
            executeDeal = false;
            executeDoble = false;
            executeClear = false;
        }

        /// <summary>
        /// Reverses InactiveObjects, but Repeat still gets its inactive sprite.
        /// </summary>
        public void ActivateObjects()
        {
            Repeat.SetActive(true);
            Repeat.GetComponent<Image>().sprite = RepeatInActiveSprite;
            Double.GetComponent<Image>().sprite = DoubleActiveSprite;
            Clear.GetComponent<Image>().sprite = ClearActiveSprite;
            Repeat.SetActive(true);
            Repeat.GetComponent<Image>().sprite = RepeatInActiveSprite;
            executeDeal = true;
            executeDoble = true;
            executeClear = true;
        }

        /// <summary>
        /// Resets the three stack references. When no bet is held, it also disables the bet buttons
        /// and re-allows coins, the time stamp and the info panel. It then requests the user
        /// details so onSuccess can refresh the balance.
        /// </summary>
        public void reInitialise()
        {
            modified = true;
            refPlayerCoinPos = playerCoinParent.transform;
            refBankerCoinPos = bankerCoinParent.transform;
            refTieCoinPos = tieCoinParent.transform;
            if (BaccaratBets.GetTotalBet() <= 0)
            {
                Double.GetComponent<Image>().sprite = DoubleInActiveSprite;
                Clear.GetComponent<Image>().sprite = ClearInActiveSprite;
                executeDeal = false;
                executeDoble = false;
                executeClear = false;
                _GameUIInstance.timeStamp = true;
                _GameUIInstance.allowCoinInstance = true;
                infoPanelAllowed = true;
            }
            // The balance labels are refreshed only when this request succeeds.
            BaccaratHandlers.GetUserDetailsHandler(UserStatics.username.Value, GameStatics.BaccaratTimer_Client_Id, onSuccess, onFailure);
        }

        private void onSuccess(SFSObject dataObj, Room room)
        {
            // The log prints the balance before the server value replaces it.
            Debug.Log("-------------GetUserDetailsHandler----------UserStatics.realMoney.Value------" + UserStatics.realMoney.Value);
            UserStatics.avatarId.Value = dataObj.GetInt("user_avtar");
            UserStatics.realMoney.Value = dataObj.GetDouble("real_money");
            UserStatics.firstName.Value = dataObj.GetString("first_name");
            UserStatics.lastName.Value = dataObj.GetString("last_name");
            UserStatics.signUpCancelId.Value = dataObj.GetInt("game_status");
            UserStatics.message.Value = dataObj.GetString("message");
            // The balance goes to BaccaratBets before OnTotalBetsUpdated runs, so the
            // updatedplayerAmount labels show the fetched value.
            BaccaratBets.setPlayerBalance = UserStatics.realMoney.Value;
            _GameUIInstance.playerBalance.text = UserStatics.realMoney.Value.ToString();
            OnTotalBetsUpdated();
        }

        private void onFailure(string error)
        {
            Debug.Log(error);
        }
    }
}
