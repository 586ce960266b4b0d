/*
 * Keeps the baccarat table's screen in step with BaccaratBets. While enabled, it listens to each
 * bet area's betsUpdated event and to OnBetsClear, adds a labelled chip under the area that
 * changed, and redraws the stake and balance texts. OnTotalBetsUpdated turns Deal, Double and
 * Clear on once anything is bet, and InactiveObjects turns them back off. WinnerStack.startState
 * drives that reset along with the public flags and fields here. The instance is found lazily
 * through _GameUIInstance.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Baccarat
{
    /// <summary>
    /// Screen controller for the dealt baccarat table: it draws a chip under the bet area for each
    /// bet, shows the stake and the balance, switches the action buttons and holds the round's
    /// flags, texts and the cards of the last deal.
    /// </summary>
    public class GameUI : MonoBehaviour
    {
        private static GameUI instance;
        public static GameUI _GameUIInstance
        {
            get
            {
                // FindObjectOfType only finds active objects; if none is found the getter returns
                // null and searches again on the next call.
                if (instance == null)
                {
                    instance = FindObjectOfType<GameUI>();
                }
                return instance;
            }
        }

        public static double Balance;
        /// <summary>
        /// Empty arrays rather than null until set, with the matching counts starting at zero.
        /// </summary>
        public static string[] PlayerCardIndex = new string[0];
        public static string[] BankerCardIndex = new string[0];
        public static int PlayerCardIndexCOunt = 0;
        public static int BankerCardIndexCOunt = 0;

        /// <summary>
        /// These three start true, and WinnerStack.startState sets them back to true at the end of
        /// each round.
        /// </summary>
        public bool allowCoinInstance = true;
        public bool timeStamp = true;
        public bool infoPanelAllowed = true;
        /// <summary>
        /// ActivateObjects sets executeDeal, executeDoble and executeClear to true and
        /// InactiveObjects sets them to false; executeRepeat is set by WinnerStack.startState.
        /// </summary>
        public bool executeDeal;
        public bool executeDoble;
        public bool executeClear;
        public bool executeRepeat;
        public bool winExecutedOnce;
        public bool betStatus;
        /// <summary>
        /// WinnerStack.declareWinner writes the win and balance texts only when at least one of
        /// these three is above zero.
        /// </summary>
        public double _playerAmount;
        public double _bankerAmount;
        public double _tieAmount;
        public string winnerName;

        public GameObject alertPanel;
        public Text alertPanelText1;
        public Text alertPanelText2;
        public GameObject lessSufficientBalance;
        public GameObject maintenancePanel;
        public GameObject Deal;
        public GameObject Double;
        public GameObject Clear;
        public GameObject Repeat;
        public GameObject redInfo;
        public GameObject redSound;
        public GameObject PlayerMask;
        public GameObject BankerMask;
        public GameObject TieMask;
        public GameObject coinPrefab;
        /// <summary>
        /// Template cloned by DrawChip; each clone is activated after parenting, so the template
        /// itself can stay inactive.
        /// </summary>
        public GameObject ObjectToBeInstantiate;
        public Transform playerCoinParent;
        public Transform bankerCoinParent;
        public Transform tieCoinParent;
        public GameObject PlayerScore;
        public GameObject BankerScore;
        public Text PlayerScoreText;
        public Text BankerScoreText;
        public GameObject[] playerCardParent;
        public GameObject[] bankerCardParent;
        public Text MinText;
        public Text MaxText;
        public Text playerBalance;
        public Text playerWin;
        public Text playText;
        public Text winObjectText;
        public Text playObjectText;
        public Sprite[] sprites;
        public Sprite DoubleActiveSprite;
        public Sprite ClearActiveSprite;
        public Sprite DoubleInActiveSprite;
        public Sprite ClearInActiveSprite;

        /// <summary>
        /// Subscribing here and removing the same handlers in OnDisable keeps a disabled or
        /// destroyed GameUI from being called by the static BaccaratBets events.
        /// </summary>
        void OnEnable()
        {
            BaccaratBets.PlayerCategory.betsUpdated += OnPlayerBetsUpdated;
            BaccaratBets.bankerCategory.betsUpdated += OnBankerBetsUpdated;
            BaccaratBets.TieCategory.betsUpdated += OnTieBetsUpdated;
            BaccaratBets.OnBetsClear += OnBetsClear;
        }

        void OnDisable()
        {
            BaccaratBets.PlayerCategory.betsUpdated -= OnPlayerBetsUpdated;
            BaccaratBets.bankerCategory.betsUpdated -= OnBankerBetsUpdated;
            BaccaratBets.TieCategory.betsUpdated -= OnTieBetsUpdated;
            BaccaratBets.OnBetsClear -= OnBetsClear;
        }

        /// <summary>
        /// Each handler passes its own area's category and chip parent to DrawChip.
        /// </summary>
        void OnPlayerBetsUpdated() { DrawChip(BaccaratBets.PlayerCategory, playerCoinParent); }
        void OnBankerBetsUpdated() { DrawChip(BaccaratBets.bankerCategory, bankerCoinParent); }
        void OnTieBetsUpdated() { DrawChip(BaccaratBets.TieCategory, tieCoinParent); }

        /// <summary>
        /// Adds a chip, made from the template that carries the selected chip's sprite, labelled
        /// with the area's new total. An emptied area only refreshes the totals.
        /// </summary>
        void DrawChip(BaccaratBets.Category category, Transform parent)
        {
            // A zero total means the area was emptied, so no chip is drawn and only the totals are
            // refreshed. Example: bets of 10 then 5 leave two chips labelled 10 and 15, since each
            // chip shows the running total.
            if (category.TotalBet > 0)
            {
                GameObject chip = Instantiate(ObjectToBeInstantiate);
                // With false the clone keeps the template's local position, rotation and scale
                // under the new parent instead of its world placement.
                chip.transform.SetParent(parent, false);
                // The label is the Text on the clone's first child.
                chip.transform.GetChild(0).GetComponent<Text>().text = category.TotalBet.ToString();
                chip.SetActive(true);
            }
            OnTotalBetsUpdated();
        }

        void OnBetsClear()
        {
            // Destroy takes effect at the end of the frame, so removing children inside this loop
            // does not disturb the iteration.
            foreach (Transform parent in new[] { playerCoinParent, bankerCoinParent, tieCoinParent })
            {
                foreach (Transform chip in parent)
                {
                    Destroy(chip.gameObject);
                }
            }
            // With nothing bet, OnTotalBetsUpdated does not call ActivateObjects, so the buttons
            // keep their current state.
            OnTotalBetsUpdated();
        }

        /// <summary>
        /// Shows the stake and the balance left, and enables Double, Clear and Deal while something
        /// is bet.
        /// </summary>
        public void OnTotalBetsUpdated()
        {
            playText.text = BaccaratBets.GetTotalBet().ToString();
            playerBalance.text = BaccaratBets.getPlayerBalance.ToString();
            // This only switches buttons on; a zero total leaves them as they are, and turning
            // them off takes InactiveObjects.
            if (BaccaratBets.GetTotalBet() > 0)
            {
                ActivateObjects();
            }
        }

        public void ActivateObjects()
        {
            // Deal is shown here, but InactiveObjects does not hide it; WinnerStack.startState
            // hides it separately.
            Deal.SetActive(true);
            Double.GetComponent<Image>().sprite = DoubleActiveSprite;
            Clear.GetComponent<Image>().sprite = ClearActiveSprite;
            executeDeal = true;
            executeDoble = true;
            executeClear = true;
        }

        public void InactiveObjects()
        {
            // Double and Clear stay visible and only swap to their inactive sprites while the
            // flags are cleared.
            Double.GetComponent<Image>().sprite = DoubleInActiveSprite;
            Clear.GetComponent<Image>().sprite = ClearInActiveSprite;
            executeDeal = false;
            executeDoble = false;
            executeClear = false;
        }

        public void setMaskDisable()
        {
            PlayerMask.SetActive(false);
            BankerMask.SetActive(false);
            TieMask.SetActive(false);
        }
    }
}
