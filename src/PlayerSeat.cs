/*
 * Drives one seat's UI at a card table. Each property setter stores the value and also pushes it
 * straight to the bound Text, Image or GameObject, so assigning a property is how the seat's
 * display is updated. Card sprites come from Shan.CardManager.instance and avatars from
 * SpriteManager, so both must be enabled before those setters run. Dealing, revealing cards and
 * coin transfers are timed with coroutines and Delayed.Function callbacks, and they share the
 * posAnim field and playerBetAnimObject. playerCardSize links the card setter to
 * EnablePlayerShowCard, so cards must be assigned before they are revealed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PlayerSeat : MonoBehaviour
{
    [Header("Reference")]
    public Text playerNameText;
    public Text playerAmountText;
    public GameObject playerShowCards;
    public GameObject bankerObject;
    public GameObject turnTimer, playerHideCards;
    public Transform playerHideCardPos;
    public GameObject playerBetAnimObject;
    public Text betAnimObjectText;
    public GameObject playerBetStatusObject;
    public Text playerBetAmountText, playerStatusText;
    public Transform playerPos;
    /// <summary>
    /// Reassigned by every dealing, bet and coin animation, so only the latest Interpolate.Position
    /// is held here.
    /// </summary>
    Interpolate.Position posAnim;
    Interpolate.Scale scaleAnim;
    Interpolate.Eulers rotateAnim;
    public GameObject winnerObject;
    public Image playerAvatarImage;
    public Text winnerScoreText;
    public GameObject messagePopUp;
    public Text messageText;
    public GameObject payoutObject;
    public GameObject headerStatus;

    [Header("Runtime")]
    private string playerName_;
    private double playerAmount_;
    private string playerDisplayName_;
    private int playerId_;
    private string[] setPlayerCard_;
    private bool playerType_;
    private string playerAvatar_;
    private string playerBetStatus_;
    private double playerBets_;
    private bool isBanker_;
    private bool setTurn_;
    private string payout_;
    private string score_;
    /// <summary>
    /// Holds the count of non-empty card codes from the last setPlayerCard assignment. It starts at
    /// -1, so until cards are set, EnablePlayerShowCard's reveal loop runs zero times.
    /// </summary>
    private int playerCardSize=-1;
    private double winLooseAmount_;
    private double winAmount_;

    public string playerName
    {
        get
        {
            return playerName_;
        }
        set
        {
            playerName_ = value;
            playerNameText.text = playerName_;
        }
    }

    public double playerAmount
    {
        get
        {
            return playerAmount_;
        }
        set
        {
            playerAmount_ = value;
            playerAmountText.text = playerAmount_.ToString();
        }
    }

    public string playerDisplayName
    {
        get
        {
            return playerDisplayName_;
        }
        set
        {
            playerDisplayName_ = value;
        }
    }

    public int playerId
    {
        get
        {
            return playerId_;
        }
        set
        {
            playerId_ = value;
        }
    }

    public string[] setPlayerCard
    {
        get
        {
            return setPlayerCard_;
        }
        set
        {

            // Each non-empty code is parsed as an index into CardManager's sprites and placed on
            // the child at the same position, so array slot i maps to card slot i. Null or empty
            // entries leave that child unchanged and are not counted. Example: {"3","12",""} sets
            // children 0 and 1 and stores playerCardSize 2.
            setPlayerCard_ = value;
            int len = 0;
            for (int i = 0; i < setPlayerCard_.Length; i++)
            {
                if (!string.IsNullOrEmpty(setPlayerCard_[i]))
                {
                    Debug.Log("activating cards!!"+ setPlayerCard_[i]);
                    playerShowCards.transform.GetChild(i).GetComponent<Image>().sprite = Shan.CardManager.instance.getCard(setPlayerCard_[i]);
                    len++;
                }
            }
            playerCardSize = len;
        }
    }

    public bool playerType
    {
        get
        {
            return playerType_;
        }
        set
        {
            playerType_ = value;
        }
    }

    public string playerAvatar
    {
        get
        {
            return playerAvatar_;
        }
        set
        {
            playerAvatar_ = value;
            // A null or empty avatar falls back to the avatar at index "0". Any other value must
            // parse as an int within SpriteManager's list.
            if (!string.IsNullOrEmpty(playerAvatar_))
            {
                playerAvatarImage.sprite = SpriteManager.GetAvatarSprite(playerAvatar_);
            }
            else
            {
                playerAvatarImage.sprite = SpriteManager.GetAvatarSprite("0");
            }
        }
    }

    public string playerBetStatus
    {
        get
        {
            return playerBetStatus_;
        }
        set
        {
            playerBetStatus_ = value;
        }
    }

    public double playerBets
    {
        get
        {
            return playerBets_;
        }
        set
        {
            playerBets_ = value;
            // The bet badge is switched on for any assignment and switched off again when the
            // amount is exactly 0. So 0 always leaves it hidden and any other amount leaves it
            // visible.
            playerBetAmountText.text = playerBets_.ToString();
            if (!playerBetStatusObject.activeSelf)
            {
                playerBetStatusObject.gameObject.SetActive(true);
            }

            if (playerBets_ == 0 && playerBetStatusObject.activeSelf)
            {
                playerBetStatusObject.gameObject.SetActive(false);
            }
        }
    }

    public bool isBanker
    {
        get
        {
            return isBanker_;
        }
        set
        {
            isBanker_ = value;
            bankerObject.SetActive(isBanker_);
        }
    }

    public bool setTurn
    {
        get
        {
            return setTurn_;
        }
        set
        {
            setTurn_ = value;
            turnTimer.SetActive(setTurn_);
        }
    }

    public string payout
    {
        get
        {
            return payout_;
        }
        set
        {
            payout_ = value;
            // The payout label is the Text on the first child of payoutObject's first child.
            // Setting any payout also shows the object; OnEnable and ResetPlayerComponent hide it
            // again.
            payoutObject.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = payout_;
            payoutObject.SetActive(true);
        }
    }

    public string score
    {
        get
        {
            return score_;
        }
        set
        {
            score_ = value;
            winnerScoreText.text = string.Empty;
            // The score label is switched on the first time a score is set. OnEnable and
            // ResetPlayerComponent only empty its text and do not hide it.
            if (!winnerScoreText.gameObject.activeSelf)
            {
                winnerScoreText.gameObject.SetActive(true);
            }
            winnerScoreText.text = score_;
        }
    }
    /// <summary>
    /// A value of -1 makes both coin animations return without doing anything. Otherwise it is the
    /// amount LooseCoinAnim shows and the value WinAmountAnim ends on.
    /// </summary>
    public double winLooseAmount
    {
        get
        {
            return winLooseAmount_;
        }
        set
        {
            winLooseAmount_ = value;
        }
    }
    public double winAmount
    {
        get
        {
            return winAmount_;
        }
        set
        {
            winAmount_ = value;
        }
    }
    /// <summary>
    /// Each time the seat is enabled, the payout, banker, winner and bet markers are hidden and the
    /// score text is emptied. The backing fields keep their values, so isBanker can still read true
    /// while its marker is off.
    /// </summary>
    private void OnEnable()
    {
        payoutObject.SetActive(false);
        bankerObject.SetActive(false);
        winnerObject.SetActive(false);
        playerBetStatusObject.SetActive(false);
        winnerScoreText.text = string.Empty;
    }

    public void DistributeCards()
    {
        StartCoroutine(CardDistribution());
    }

    /// <summary>
    /// Deals one face-down card every 0.5 s, moving each from the table's middle to the matching
    /// child of playerHideCardPos. The loop stops at childCount - 1, so the last child of
    /// playerHideCards is not dealt here. The deal sound plays only while no "sound" key is stored
    /// in PlayerPrefs; UI.OnSoundClick sets that key while its on-button is active and deletes it
    /// otherwise.
    /// </summary>
    IEnumerator CardDistribution()
    {
        for (int i = 0; i < playerHideCards.transform.childCount - 1; i++)
        {
            if (!PlayerPrefs.HasKey("sound"))
            {
                AudioPlayer.PlaySFX("cardDeal", 0);
            }
            playerHideCards.transform.GetChild(i).gameObject.SetActive(true);
            posAnim = new Interpolate.Position(playerHideCards.transform.GetChild(i), TableUI.instance.tableMidPosition.position, playerHideCardPos.transform.GetChild(i).position, 0.5f, false);
            yield return new WaitForSeconds(.5f);
        }
    }

    /// <summary>
    /// Moves the bet chip from the seat to the table's middle over 1 s, then hides it once the same
    /// 1 s has passed.
    /// </summary>
    IEnumerator playerBetAnim()
    {
        playerBetAnimObject.SetActive(true);
        posAnim = new Interpolate.Position(playerBetAnimObject.transform, playerPos.transform.position, TableUI.instance.tableMidPosition.transform.position, 1, false);
        yield return new WaitForSeconds(1);
        playerBetAnimObject.gameObject.SetActive(false);
    }

    public void ResetPlayerShowCard()
    {
        for (int i = 0; i < playerShowCards.transform.childCount; i++)
        {
            playerShowCards.transform.GetChild(i).gameObject.SetActive(false);
        }
    }
    public void ResetPlayerHideCard()
    {
        for (int i = 0; i < playerHideCards.transform.childCount; i++)
        {
            playerHideCards.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    public void EnablePlayerShowCard()
    {
        // After a delay of 1, every face-down card is hidden and the first playerCardSize face-up
        // children are activated. With playerCardSize at -1 or 0, nothing is revealed.
        Delayed.Function(() =>
        {
            for (int i = 0; i < playerHideCards.transform.childCount; i++)
            {
                playerHideCards.transform.GetChild(i).gameObject.SetActive(false);
            }

            for (int i = 0; i < playerCardSize; i++)
            {
                playerShowCards.transform.GetChild(i).gameObject.SetActive(true);
            }
        }, 1);
    }

    public void OnWinnerAnim()
    {
        winnerObject.SetActive(true);
    }

    public void ResetPlayerComponent()
    {
        payoutObject.SetActive(false);
        turnTimer.SetActive(false);
        winnerObject.SetActive(false);
        winnerScoreText.text = string.Empty;
        // The banker keeps its bet badge across a reset; other seats lose it along with the
        // payout, timer and winner markers.
        if (!isBanker)
        {
            playerBetStatusObject.SetActive(false);
        }
    }

    public void ActivateMessagePopUp(string message)
    {
        messageText.text = message;
        messagePopUp.SetActive(true);

        // Hides the popup 2 after it was shown, through Delayed.Function.
        Delayed.Function(() =>
        {
            messagePopUp.SetActive(false);
        }, 2);
    }

    public void EnablePlayerHideCard()
    {
        for (int i = 0; i < playerHideCards.transform.childCount; i++)
        {
            playerHideCards.transform.GetChild(i).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Flies the chip labelled with winAmount from startPos to endPoint over 2 s, while
    /// WinAmountAnim counts the bet display up in parallel. The chip is hidden when the callback
    /// scheduled at 2 runs.
    /// </summary>
    public void WinnerCoinAnim(Transform startPos , Transform endPoint)
    {
        if (winLooseAmount == -1) { return; }
        betAnimObjectText.text = winAmount.ToString() ;
        playerBetAnimObject.SetActive(true);
        posAnim = new Interpolate.Position(playerBetAnimObject.transform, startPos.transform.position, endPoint.transform.position, 2, false);
        StartCoroutine(WinAmountAnim(winAmount));
        Delayed.Function(() =>
        {
            playerBetAnimObject.SetActive(false);
        }, 2);
    }

    /// <summary>
    /// Counterpart of WinnerCoinAnim for a loss: the chip shows winLooseAmount, and LooseAmountAnim
    /// counts the bet display down to 0.
    /// </summary>
    public void LooseCoinAnim(Transform startPos, Transform endPoint)
    {
        if (winLooseAmount == -1)
        {
            return;
        }
        betAnimObjectText.text = winLooseAmount.ToString();
        playerBetAnimObject.SetActive(true);
        posAnim = new Interpolate.Position(playerBetAnimObject.transform, startPos.transform.position, endPoint.transform.position, 2, false);
        StartCoroutine(LooseAmountAnim(winLooseAmount));
        Delayed.Function(() =>
        {
            playerBetAnimObject.SetActive(false);
        }, 2);
    }

    /// <summary>
    /// Over 2 s of frame time, the bet display rises linearly from 0 toward amount and is rounded
    /// each frame through the "N0" format. Example: for amount 1000 at t = 0.5 s, Lerp gives 250,
    /// which is shown as 250. The final assignment uses winLooseAmount rather than amount, so that
    /// field decides the value the display ends on.
    /// </summary>
    IEnumerator WinAmountAnim(double amount)
    {
        float currentAmount = 0;
        float t = 0;
        float amount_ = (float)amount;
        while (t < 2)
        {

            currentAmount = Mathf.Lerp(0, amount_, t / 2);
            t += Time.deltaTime;
            playerBets = double.Parse(currentAmount.ToString("N0"));
            yield return null;
        }
        playerBets = winLooseAmount;
    }

    /// <summary>
    /// Counts down from amount to 0 over 2 s. For example, 600 at t = 1 s shows 300. The last
    /// assignment is exactly 0, so the playerBets setter also hides the bet badge.
    /// </summary>
    IEnumerator LooseAmountAnim(double amount)
    {
        float currentAmount = 0;
        float t = 0;
        float amount_ = (float)amount;
        while (t < 2)
        {

            currentAmount = Mathf.Lerp(amount_, 0, t / 2);
            t += Time.deltaTime;
            playerBets = double.Parse(currentAmount.ToString("N0"));
            yield return null;
        }
        playerBets = 0;
    }

    public void ActivateHeader(string message)
    {
        // The header text is the Text on headerStatus's first child. The header is shown here and
        // hidden again by the callback scheduled at 2.
        headerStatus.transform.GetChild(0).GetComponent<Text>().text = message;
        if (!headerStatus.activeSelf) { headerStatus.SetActive(true); }
        Delayed.Function(() =>
        {
            if (headerStatus.activeSelf) { headerStatus.SetActive(false); }
        }, 2);

    }
}
