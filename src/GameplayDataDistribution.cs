/*
 * Applies game-table events to the table UI by copying payloads from GameplaySfsEvents' static
 * Load* fields onto the PlayerSeat components under TableUI's seat container, and onto the local
 * player's bet, deal-card and buy-in panels. Every handler takes no arguments and reads whatever
 * payload is in the static field at the moment it is called. Roster and bet handlers find a seat
 * by child index, while most others find it by comparing playerName. The winner handler starts a
 * coroutine that plays coin animations in sequence with two-second waits, then writes the server's
 * banker pot. The draw popup is timed by the StartClock countdown, which each deal restarts and
 * the done button stops.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// Every handler reaches the table through TableUI.instance, so that singleton and its seat
/// containers must exist before any subscribed event fires.
/// </summary>
public class GameplayDataDistribution : MonoBehaviour
{
    /// <summary>
    /// Subscribes each handler while the component is enabled. A payload event that fires while it
    /// is disabled is not applied to the seats.
    /// </summary>
    private void OnEnable()
    {
        GameplaySfsEvents.OnInfoAssigned += OnInfoDataDistribute;
        GameplaySfsEvents.OnBalanceInfoAssigned += OnBalanceInfoDistribute;
        GameplaySfsEvents.OnPlayersInfoAssigned += OnPlayersInfoDataDistribute;
        GameplaySfsEvents.OnDealCardAssigned += OnDealCard;
        GameplaySfsEvents.OnBettingTurnAssigned += OnBettingDataDistribute;
        GameplaySfsEvents.OnPlayeCardAssigned += OnPlayerCardDataDistribute;
        GameplaySfsEvents.OnWinnerAssigned += OnWinnerDataDistribute;
        GameplaySfsEvents.OnBankerInfoAssigned += OnBankerDataDistribute;
        GameplaySfsEvents.OnDrawCardDealtAssigned += DrawCardDealtDataDistribute;
        GameplaySfsEvents.OnPlayerBetAssigned += OnPlayerBetDataDistribute;
        GameplaySfsEvents.OnPlayerOpenCardAssigned += OnPlayerOpenCardDataDistribute;
        GameplaySfsEvents.OnPlayerAutoDrawCardAssigned += OnPlayerAutoDrawCardDataDistribute;
        GameplaySfsEvents.OnPlayerCardDistributionAssigned += OnPlayerCardDistribute;
        GameplaySfsEvents.OnGameRestartAssigned += OnGameRestartDataDistribute;
        GameplaySfsEvents.OnPlayerDrawCardAssigned += OnPlayerDrawCardDataDistribute;
        GameplaySfsEvents.OnPlayerCardTypeAssigned += OnPlayerCardTypePopulate;
        GameplaySfsEvents.OnPlayerMessageRecieved += DistributeMesageData;
        GameplaySfsEvents.OnBankerWarningAssigned += DistributeBankerWarningData;
        GameplaySfsEvents.OnUpdateAmountAssigned += DistributeUpdateAmountData;
        GameplaySfsEvents.OnGameAndPlayersInfoAssigned += OnGameAndPlayersInfoDataDistribute;
        GameplaySfsEvents.OnEnablePlayerCard += EnablePlayerCard;
    }

    /// <summary>
    /// Removes exactly the handlers added in OnEnable, pairing each -= with its +=. Without this,
    /// the static events would keep calling this component after it is disabled or destroyed.
    /// </summary>
    private void OnDisable()
    {
        GameplaySfsEvents.OnInfoAssigned -= OnInfoDataDistribute;
        GameplaySfsEvents.OnBalanceInfoAssigned -= OnBalanceInfoDistribute;
        GameplaySfsEvents.OnPlayersInfoAssigned -= OnPlayersInfoDataDistribute;
        GameplaySfsEvents.OnDealCardAssigned -= OnDealCard;
        GameplaySfsEvents.OnBettingTurnAssigned -= OnBettingDataDistribute;
        GameplaySfsEvents.OnPlayeCardAssigned -= OnPlayerCardDataDistribute;
        GameplaySfsEvents.OnWinnerAssigned -= OnWinnerDataDistribute;
        GameplaySfsEvents.OnBankerInfoAssigned -= OnBankerDataDistribute;
        GameplaySfsEvents.OnDrawCardDealtAssigned -= DrawCardDealtDataDistribute;
        GameplaySfsEvents.OnPlayerBetAssigned -= OnPlayerBetDataDistribute;
        GameplaySfsEvents.OnPlayerOpenCardAssigned -= OnPlayerOpenCardDataDistribute;
        GameplaySfsEvents.OnPlayerAutoDrawCardAssigned -= OnPlayerAutoDrawCardDataDistribute;
        GameplaySfsEvents.OnPlayerCardDistributionAssigned -= OnPlayerCardDistribute;
        GameplaySfsEvents.OnGameRestartAssigned -= OnGameRestartDataDistribute;
        GameplaySfsEvents.OnPlayerDrawCardAssigned -= OnPlayerDrawCardDataDistribute;
        GameplaySfsEvents.OnPlayerCardTypeAssigned -= OnPlayerCardTypePopulate;
        GameplaySfsEvents.OnPlayerMessageRecieved -= DistributeMesageData;
        GameplaySfsEvents.OnBankerWarningAssigned -= DistributeBankerWarningData;
        GameplaySfsEvents.OnUpdateAmountAssigned -= DistributeUpdateAmountData;
        GameplaySfsEvents.OnGameAndPlayersInfoAssigned -= OnGameAndPlayersInfoDataDistribute;
        GameplaySfsEvents.OnEnablePlayerCard -= EnablePlayerCard;
    }

    /// <summary>
    /// The session id label is only overwritten when the payload carries a non-empty id, so an
    /// empty field keeps the previous text. Passing "gameandplayersinfo" as the response name means
    /// the hidden-card and open-card restore steps inside PopulatePlayersData do not run for this
    /// payload.
    /// </summary>
    public void OnGameAndPlayersInfoDataDistribute()
    {
        if(!String.IsNullOrEmpty(GameplaySfsEvents.LoadGameAndPlayersInfo.sessionId))
        TableUI.instance.sesionIdText.text = GameplaySfsEvents.LoadGameAndPlayersInfo.sessionId;

        PopulatePlayersData("gameandplayersinfo",
            GameplaySfsEvents.LoadGameAndPlayersInfo.playerName,
            GameplaySfsEvents.LoadGameAndPlayersInfo.playerAmount,
            GameplaySfsEvents.LoadGameAndPlayersInfo.playerType,
            GameplaySfsEvents.LoadGameAndPlayersInfo.playerId,
            GameplaySfsEvents.LoadGameAndPlayersInfo.playerAvatar,
            GameplaySfsEvents.LoadGameAndPlayersInfo.playerBet,
            GameplaySfsEvents.LoadGameAndPlayersInfo.cardDistributed);
    }

    /// <summary>
    /// Same flow as the combined game-and-players handler, but it reads LoadPlayersInfo, whose bet
    /// array is named playerBets, and tags the call "playersinfo".
    /// </summary>
    public void OnPlayersInfoDataDistribute()
    {

        if (!String.IsNullOrEmpty(GameplaySfsEvents.LoadPlayersInfo.sessionId))
            TableUI.instance.sesionIdText.text = GameplaySfsEvents.LoadPlayersInfo.sessionId;

        PopulatePlayersData("playersinfo",
            GameplaySfsEvents.LoadPlayersInfo.playerName,
            GameplaySfsEvents.LoadPlayersInfo.playerAmount,
            GameplaySfsEvents.LoadPlayersInfo.playerType,
            GameplaySfsEvents.LoadPlayersInfo.playerId,
            GameplaySfsEvents.LoadPlayersInfo.playerAvatar,
            GameplaySfsEvents.LoadPlayersInfo.playerBets,
            GameplaySfsEvents.LoadPlayersInfo.cardDistributed);
    }

    /// <summary>
    /// Fills seats in three passes. First, entry i of the parallel arrays goes to seat child i.
    /// Next come the banker flag and, for "info" only, the open cards. Last, a check deactivates
    /// seats whose names are not found. The arrays are indexed by position, so every array must be
    /// at least as long as playerName, and the seat container needs at least that many children.
    /// </summary>
    public void PopulatePlayersData(string responseName, string[] playerName, double[] playerAmount, bool[] playerType, int[] playerId, string[] playerAvatar, double[] playerBets, bool cardDistributed)
    {
        for (int i = 0; i < playerName.Length; i++)
        {
            // An empty or null name marks a vacant slot. That index is skipped in both the fill
            // pass and the final pass, and its seat is left as it was.
            if (!String.IsNullOrEmpty(playerName[i]))
            {
                // Only an inactive seat is written. A seat that is already showing keeps its
                // current name, amount and bets, so repeating a roster payload does not overwrite
                // live values.
                if (!TableUI.instance.seatContainor.transform.GetChild(i).gameObject.activeSelf)
                {
                    TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().playerName = playerName[i];
                    TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().playerAmount = playerAmount[i];
                    TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().playerType = playerType[i];
                    TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().playerId = playerId[i];
                    TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().playerAvatar = playerAvatar[i];
                    TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().playerBets = playerBets[i];
                    // Hidden card backs are shown only when the payload is "info", cards have
                    // already been dealt, and the seat's playerType flag is true.
                    if(responseName == "info" && cardDistributed && playerType[i])
                    {
                        TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().EnablePlayerHideCard();
                    }
                    // The seat is activated only after its fields are set, and the select-seat
                    // object at the same index is hidden, so a filled position no longer offers
                    // itself as free.
                    TableUI.instance.seatContainor.transform.GetChild(i).gameObject.SetActive(true);
                    TableUI.instance.selectSeatContainor.transform.GetChild(i).gameObject.SetActive(false);
                }
                else Debug.Log("already there!!");
            }

            
        }
        
        // Only the "info" response restores open cards. Without open cards the block ends, and the
        // banker marking and the final seat pass below still run.
        if(responseName == "info")
        {
            // Each guard logs a message and skips the restore. Entry i of openCardPlayers pairs
            // with entry i of playerOpenCards, so the card array must be at least as long as the
            // name array.
            if(GameplaySfsEvents.LoadInfoData.openCardPlayers == null)
            {
                Debug.Log("don't have  open card player---- value is null");
            }
            else if (GameplaySfsEvents.LoadInfoData.playerOpenCards == null)
            {
                Debug.Log("don't have player open card ---- value is null");
            }
            else if (GameplaySfsEvents.LoadInfoData.openCardPlayers.Length < 1)
            {
                Debug.Log("have length less than 1 ---- ");
            }
            else if (GameplaySfsEvents.LoadInfoData.playerOpenCards.Length < 1)
            {
                Debug.Log("have length less than 1 ---- ");
            }
            else
            for (int i = 0; i < GameplaySfsEvents.LoadInfoData.openCardPlayers.Length; i++)
            {
                // Every seat child is scanned, inactive ones included, so a stale name left on a
                // hidden seat can also receive cards.
                for (int j=0; j < TableUI.instance.seatContainor.transform.childCount; j++)
                {
                    if(GameplaySfsEvents.LoadInfoData.openCardPlayers[i] == TableUI.instance.seatContainor.transform.GetChild(j).GetComponent<PlayerSeat>().playerName)
                    {
                        // A matched player with an empty card string is skipped.
                        if (String.IsNullOrEmpty(GameplaySfsEvents.LoadInfoData.playerOpenCards[i])) continue;
                        string[] tempCards = GameplaySfsEvents.LoadInfoData.playerOpenCards[i].Split(',');
                        // A first token of "-1" or an empty first token means the seat keeps its
                        // current cards and stays hidden.
                        if (tempCards[0] == "-1" || String.IsNullOrEmpty(tempCards[0]))
                        {
                            Debug.Log("no card is present!!");
                            continue;
                        }
                        TableUI.instance.seatContainor.transform.GetChild(j).GetComponent<PlayerSeat>().setPlayerCard = tempCards;
                        Debug.Log("activating cards!!--");
                        TableUI.instance.seatContainor.transform.GetChild(j).GetComponent<PlayerSeat>().EnablePlayerShowCard();
                    }
                }
            }
        }

        // Banker marking always reads LoadInfoData, whatever the response name. It only sets the
        // flag to true on active seats with the banker's name. OnBankerDataDistribute is where
        // other seats get cleared.
        if (!String.IsNullOrEmpty(GameplaySfsEvents.LoadInfoData.bankerName))
        {

            for (int i = 0; i < TableUI.instance.seatContainor.transform.childCount; i++)
            {
                if (TableUI.instance.seatContainor.transform.GetChild(i).gameObject.activeSelf && (TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().playerName == GameplaySfsEvents.LoadInfoData.bankerName))
                {
                    TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().isBanker = true;
                }
            }
        }

        // The final pass deactivates seat i only when no seat, active or not, carries
        // playerName[i]. It relies on the same index alignment as the fill pass.
        for (int i = 0; i < playerName.Length; i++)
        {
            if (!String.IsNullOrEmpty(playerName[i]))
            {
                if (!IsUserExist(playerName[i]))
                {
                    TableUI.instance.seatContainor.transform.GetChild(i).gameObject.SetActive(false);
                }
                else Debug.Log("good to go!!");
            }

           
        }
    }

    /// <summary>
    /// Updates the bettor's bet and balance, then ends that bettor's turn. Index i of playerBets,
    /// playerName and playersAmount all refer to seat child i, so the seat order must match the
    /// payload order.
    /// </summary>
    public void OnPlayerBetDataDistribute()
    {
        for (int i = 0; i < GameplaySfsEvents.LoadPlayerBetData.playerBets.Length; i++)
        {
            //set player bet amount
            if (GameplaySfsEvents.LoadPlayerBetData.placedByName == GameplaySfsEvents.LoadPlayerBetData.playerName[i])
            {
                TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().playerBets = GameplaySfsEvents.LoadPlayerBetData.playerBets[i];
                TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().playerAmount = GameplaySfsEvents.LoadPlayerBetData.playersAmount[i];
            }
        }
        // The turn flag is cleared by matching names, not by index. This turns off the bettor's
        // turn marker even on a seat at a different position from the payload entry.
        for (int i = 0; i < TableUI.instance.seatContainor.transform.childCount; i++)
        {
            if (TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().playerName == GameplaySfsEvents.LoadPlayerBetData.placedByName)
            {
                TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().setTurn = false;
            }
        }
    }


    /// <summary>
    /// Tagged "info", so this is the only caller that restores hidden cards and open cards. It is
    /// also where the roster and LoadInfoData's banker and open-card fields come from the same
    /// payload.
    /// </summary>
    private void OnInfoDataDistribute()
    {
        PopulatePlayersData("info",
            GameplaySfsEvents.LoadInfoData.playersName,
            GameplaySfsEvents.LoadInfoData.playerAmount,
            GameplaySfsEvents.LoadInfoData.playerType,
            GameplaySfsEvents.LoadInfoData.playerId,
            GameplaySfsEvents.LoadInfoData.playerAvatar,
            GameplaySfsEvents.LoadInfoData.playerBets,
            GameplaySfsEvents.LoadInfoData.cardDistributed);


    }


    /// <summary>
    /// Passes the payload's max, min and user amounts to the buy-in popup in that order, with no
    /// checks here.
    /// </summary>
    private void OnBalanceInfoDistribute()
    {
        BuyInPopUp.SetBuyInValue(GameplaySfsEvents.LoadBalanceInfo.maxAmount, GameplaySfsEvents.LoadBalanceInfo.minAmount, GameplaySfsEvents.LoadBalanceInfo.userAmount);
    }

    /// <summary>
    /// Acts only on a failed deal. The invalid-bet popup is shown, and its text is replaced only
    /// when the server sent a non-empty message, so otherwise the previous text remains. A
    /// successful deal does nothing here.
    /// </summary>
    public void OnDealCard()
    {
        if (!GameplaySfsEvents.LoadDealCardData.cardDealStatus)
        {
            if (!String.IsNullOrEmpty(GameplaySfsEvents.LoadDealCardData.message))
                TableUI.instance.inValidBetText.text = GameplaySfsEvents.LoadDealCardData.message;

            TableUI.instance.invalidBet.SetActive(true);
            return;
        }

    }

    /// <summary>
    /// Linear search over all seat children, active or not, comparing names exactly. It returns on
    /// the first match, and returns false when there are no children.
    /// </summary>
    public bool IsUserExist(string playerName)
    {
        for (int i = 0; i < TableUI.instance.seatContainor.transform.childCount; i++)
        {
            if (TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().playerName == playerName)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The first loop looks for the local username in the betting list. It uses minBet and maxBet
    /// at the same index to bound the bet panel, opens the panel, and stops at the first match. If
    /// the local user is absent, the panel is left untouched.
    /// </summary>
    public void OnBettingDataDistribute()
    {
        for (int i = 0; i < GameplaySfsEvents.LoadBettingTimer.playerName.Length; i++)
        {
            if (GameplaySfsEvents.LoadBettingTimer.playerName[i] == UserStatics.username.Value)
            {
                BetPanel.SetMinMaxAmount(GameplaySfsEvents.LoadBettingTimer.minBet[i], GameplaySfsEvents.LoadBettingTimer.maxBet[i]);
                BetPanel.ActivateDeactivateBetPanel(true);
                break;
            }
            
        }
        // Every seat whose name appears anywhere in the betting list gets its turn marker on.
        // Seats not listed keep their current flag, since nothing here clears it.
        for (int i = 0; i < TableUI.instance.seatContainor.transform.childCount; i++)
        {
            for (int j = 0; j < GameplaySfsEvents.LoadBettingTimer.playerName.Length; j++)
            {
                if (TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().playerName == GameplaySfsEvents.LoadBettingTimer.playerName[j])
                {
                    TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().setTurn = true;
                }
            }
        }
        // The presence of a "vibrate" PlayerPrefs key, whatever its value, turns vibration off.
        // With no key the device vibrates each time a betting turn arrives.
        if (!PlayerPrefs.HasKey("vibrate"))
        {
            Handheld.Vibrate();
        }

    }
    
    /// <summary>
    /// For each named player, the matching seat's cards are set from a comma list and shown. The
    /// local player's first and last non-empty tokens also go to the DealCard panel. playerCards
    /// must be at least as long as playersName.
    /// </summary>
    public void OnPlayerCardDataDistribute()
    {
        for (int i = 0; i < GameplaySfsEvents.LoadPlayerCardData.playersName.Length; i++)
        {
            for (int j = 0; j < TableUI.instance.seatContainor.transform.childCount; j++)
            {
                if (GameplaySfsEvents.LoadPlayerCardData.playersName[i] == TableUI.instance.seatContainor.transform.GetChild(j).GetComponent<PlayerSeat>().playerName)
                {
                    string[] tempCards = GameplaySfsEvents.LoadPlayerCardData.playerCards[i].Split(',');
                    // When the first token is "-1", the seat keeps its previous cards and they are
                    // not revealed.
                    if (tempCards[0] != "-1")
                    {
                        Debug.Log("setting card");
                        TableUI.instance.seatContainor.transform.GetChild(j).GetComponent<PlayerSeat>().setPlayerCard = tempCards;
                        Debug.Log("activating cards!!--");
                        TableUI.instance.seatContainor.transform.GetChild(j).GetComponent<PlayerSeat>().EnablePlayerShowCard();
                    }
                    
                }

                string card0 = string.Empty;
                string card1 = string.Empty;
                // This block sits inside the seat loop, so for the local player SetDealCards runs
                // once per seat child, each time with the same two values.
                if(UserStatics.username.Value == GameplaySfsEvents.LoadPlayerCardData.playersName[i])
                {
                    string[] tempPlayerCard = GameplaySfsEvents.LoadPlayerCardData.playerCards[i].Split(',');
                    card0 = tempPlayerCard[0];

                    // card1 ends as the last non-empty token. For "7,9," the split gives
                    // "7","9","", so card0 is "7" and card1 is "9". For a single "7", both are
                    // "7".
                    for(int k = 0; k < tempPlayerCard.Length; k++)
                    {
                        if (!string.IsNullOrEmpty(tempPlayerCard[k]))
                            card1 = tempPlayerCard[k];
                    }

                    DealCard.SetDealCards(card0, card1);
                }
            }
        }
    }


    /// <summary>
    /// Shows the draw/hold popup to the local player when a draw is dealt, starts its countdown,
    /// and marks every dealt player's turn. A payload with cardDeal false only hides the popup.
    /// </summary>
    public void DrawCardDealtDataDistribute()
    {
        if (!GameplaySfsEvents.LoadCardDealtData.cardDeal)
        {
            if (TableUI.instance.drawDealtPopUp.activeSelf) TableUI.instance.drawDealtPopUp.SetActive(false);
            return;
        }


        for (int i = 0; i < GameplaySfsEvents.LoadCardDealtData.dealPlayers.Length; i++)
        {
            if (GameplaySfsEvents.LoadCardDealtData.dealPlayers[i] == UserStatics.username.Value)
            {
                Debug.Log("activating");
                // drawStatus and holdStatus are read at the same index as the local name in
                // dealPlayers, so the three arrays must line up.
                DealCard.SetDrawHoldStatus(GameplaySfsEvents.LoadCardDealtData.drawStatus[i], GameplaySfsEvents.LoadCardDealtData.holdStatus[i]);
                TableUI.instance.drawDealtPopUp.SetActive(true);
                // The countdown length comes from LoadInfoData.bettingTimer, taken from the last
                // info payload, not from this message.
                TableUI.instance.timer = GameplaySfsEvents.LoadInfoData.bettingTimer;
                // StopCoroutine with the string name ends any countdown already running before a
                // new one starts, so two deals in a row do not double-decrement the timer. This
                // works only because StartClock also restarts itself by name.
                StopCoroutine("StartClock");
                StartCoroutine("StartClock");
                break;
            }
        }
        // Turn markers are set for every seat named in dealPlayers, whether or not the local
        // player is among them.
        for (int i =0; i < TableUI.instance.seatContainor.transform.childCount; i++)
        {
            for(int j = 0; j < GameplaySfsEvents.LoadCardDealtData.dealPlayers.Length; j++)
            {
                if(TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().playerName == GameplaySfsEvents.LoadCardDealtData.dealPlayers[j])
                {
                    TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().setTurn = true;
                }
            }
        }
    }

    /// <summary>
    /// One tick per call: decrement, wait a second, then either hide the popup or start the next
    /// tick. Starting a timer of 3 goes 2, 1, 0, and the popup hides about three seconds later. A
    /// timer of 0 or less hides it after one second.
    /// </summary>
    public IEnumerator StartClock()
    {
        TableUI.instance.timer -= 1;
        yield return new WaitForSeconds(1f);
        if (TableUI.instance.timer < 1)
        {
            if (TableUI.instance.drawDealtPopUp.activeSelf) TableUI.instance.drawDealtPopUp.SetActive(false);
        }
        else
        {
            // The next tick starts by string name so that StopCoroutine("StartClock") in the deal
            // handler and in OnDoneButtonClick can end the chain.
            StartCoroutine("StartClock");
        }
    }

    /// <summary>
    /// Exactly one banker is enforced by name. The matching seat gets the flag and shows the banker
    /// pot as its bet, and every other seat, inactive ones included, has the flag cleared.
    /// </summary>
    public void OnBankerDataDistribute()
    {
        for (int i = 0; i < TableUI.instance.seatContainor.transform.childCount; i++)
        {
            if (GameplaySfsEvents.LoadBankerData.bankerName == TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().playerName)
            {
                // The sound plays once per seat whose name matches, so duplicate names would play
                // it more than once.
                AudioPlayer.PlaySFX("Bet", 0f);
                TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().playerBets = GameplaySfsEvents.LoadBankerData.bankerPot;
                TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().isBanker = true;
            }
            else TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().isBanker = false;
        }
    }


    /// <summary>
    /// Starts the win/loss animation, then writes payout labels and reveals all players' cards from
    /// the same winner payload.
    /// </summary>
    public void OnWinnerDataDistribute()
    {

        // StartCoroutine runs winAnim right away up to its first yield. The win/loss amounts are
        // assigned, and the first loser's animation starts, before the payout loop below runs.
        StartCoroutine("winAnim");

        // payoutValue is indexed by winner position, so when it is non-empty it must be at least
        // as long as winnerName.
        if (GameplaySfsEvents.LoadWinnerData.payoutValue.Length > 0)
        {
            for (int i = 0; i < GameplaySfsEvents.LoadWinnerData.winnerName.Length; i++)
            {
                for (int j = 0; j < TableUI.instance.seatContainor.transform.childCount; j++)
                {
                    // A payout of exactly 1 leaves the seat's payout label unchanged. Any other
                    // value is written as a multiplier, for example 2 becomes "2X".
                    if (GameplaySfsEvents.LoadWinnerData.winnerName[i] == TableUI.instance.seatContainor.transform.GetChild(j).GetComponent<PlayerSeat>().playerName && GameplaySfsEvents.LoadWinnerData.payoutValue[i] != 1)
                    {
                        TableUI.instance.seatContainor.transform.GetChild(j).GetComponent<PlayerSeat>().payout = GameplaySfsEvents.LoadWinnerData.payoutValue[i] + "X";

                    }
                }
            }
        }

        // Reveals every listed player's cards, matched by name, unless the first token is "-1".
        // playerCards must be at least as long as playerName.
        for (int i = 0; i < GameplaySfsEvents.LoadWinnerData.playerName.Length; i++)
        {
            for (int j = 0; j < TableUI.instance.seatContainor.transform.childCount; j++)
            {
                if (GameplaySfsEvents.LoadWinnerData.playerName[i] == TableUI.instance.seatContainor.transform.GetChild(j).GetComponent<PlayerSeat>().playerName)
                {

                    string[] tempCards = GameplaySfsEvents.LoadWinnerData.playerCards[i].Split(',');
                    if (tempCards[0] != "-1")
                    {
                        TableUI.instance.seatContainor.transform.GetChild(j).GetComponent<PlayerSeat>().setPlayerCard = tempCards;
                        TableUI.instance.seatContainor.transform.GetChild(j).GetComponent<PlayerSeat>().EnablePlayerShowCard();
                    }
                }

            }
        }

        for (int i = 0; i < GameplaySfsEvents.LoadWinnerData.playerName.Length; i++)
        {
            for (int j = 0; j < TableUI.instance.seatContainor.transform.childCount; j++)
            {
                if (GameplaySfsEvents.LoadWinnerData.playerName[i] == TableUI.instance.seatContainor.transform.GetChild(j).GetComponent<PlayerSeat>().playerName)
                {

                    string[] tempCards = new string[3];
                    if (tempCards[0] == "-1") return;
                    if (String.IsNullOrEmpty(tempCards[0])) return;
                    tempCards = GameplaySfsEvents.LoadWinnerData.playerCards[i].Split(',');
                    TableUI.instance.seatContainor.transform.GetChild(j).GetComponent<PlayerSeat>().setPlayerCard = tempCards;
                    Debug.Log("activating cards!!--");
                    TableUI.instance.seatContainor.transform.GetChild(j).GetComponent<PlayerSeat>().EnablePlayerShowCard();
                }

            }
        }
    }

    /// <summary>
    /// Plays settlement in order: every loser's coins fly to the banker, then the banker's coins
    /// fly to every winner. Each step waits two seconds and adjusts the banker's displayed pot, and
    /// the server's bankerPot is written at the end.
    /// </summary>
    IEnumerator winAnim()
    {
        // Takes the first active banker seat's bet-status transform as the coin target. If no
        // active seat is flagged, bankerPos stays null and is still passed to the coin animations.
        Transform bankerPos = null;
        for (int i = 0; i < TableUI.instance.seatContainor.transform.childCount; i++)
        {

            if (TableUI.instance.seatContainor.transform.GetChild(i).gameObject.activeSelf && TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().isBanker)
            {
                bankerPos = TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().playerBetStatusObject.transform;
                break;
            }
        }

        // Amounts are stored on the seats before any yield, so the loops below read per-seat
        // values instead of indexing the payload again.
        for (int i = 0; i < GameplaySfsEvents.LoadWinnerData.playerName.Length; i++)
        {
            for (int j = 0; j < TableUI.instance.seatContainor.transform.childCount; j++)
            {
                if (GameplaySfsEvents.LoadWinnerData.playerName[i] == TableUI.instance.seatContainor.transform.GetChild(j).GetComponent<PlayerSeat>().playerName)
                {
                    TableUI.instance.seatContainor.transform.GetChild(j).GetComponent<PlayerSeat>().winLooseAmount = GameplaySfsEvents.LoadWinnerData.winLooseAmount[i];
                }

            }
        }

        // winAmount may be null or empty. In that case the seats keep their previous winAmount,
        // and those old values are what the winner loop subtracts.
        if (GameplaySfsEvents.LoadWinnerData.winAmount != null)
        {
            if (GameplaySfsEvents.LoadWinnerData.winAmount.Length > 0)
            {
                for (int i = 0; i < GameplaySfsEvents.LoadWinnerData.winnerName.Length; i++)
                {
                    for (int j = 0; j < TableUI.instance.seatContainor.transform.childCount; j++)
                    {
                        if (GameplaySfsEvents.LoadWinnerData.winnerName[i] == TableUI.instance.seatContainor.transform.GetChild(j).GetComponent<PlayerSeat>().playerName)
                        {
                            TableUI.instance.seatContainor.transform.GetChild(j).GetComponent<PlayerSeat>().winAmount = GameplaySfsEvents.LoadWinnerData.winAmount[i];
                        }

                    }
                }
            }
        }

        // Only entries whose winLoss text is exactly "loss" are animated here. Any value other
        // than "loss" or "win" gets no animation.
        for (int i = 0; i < GameplaySfsEvents.LoadWinnerData.playerName.Length; i++)
        { 
            for (int j = 0; j < TableUI.instance.seatContainor.transform.childCount; j++)
            {
                if (GameplaySfsEvents.LoadWinnerData.playerName[i] == TableUI.instance.seatContainor.transform.GetChild(j).GetComponent<PlayerSeat>().playerName && GameplaySfsEvents.LoadWinnerData.winLoss[i] == "loss")
                {
                    var winLooseAmount = TableUI.instance.seatContainor.transform.GetChild(j).GetComponent<PlayerSeat>().winLooseAmount;
                    TableUI.instance.seatContainor.transform.GetChild(j).GetComponent<PlayerSeat>().ActivateHeader("LOOSE");
                    var looserPos = TableUI.instance.seatContainor.transform.GetChild(j).GetComponent<PlayerSeat>().playerBetStatusObject.transform;
                    TableUI.instance.seatContainor.transform.GetChild(j).GetComponent<PlayerSeat>().LooseCoinAnim(looserPos, bankerPos);
                    // Each loser takes two seconds, so the animation runs in sequence. Two losers
                    // and one winner take about six seconds before the final pot is written.
                    yield return new WaitForSeconds(2f);
                    for (int k = 0; k < TableUI.instance.seatContainor.transform.childCount; k++)
                    {
                        if (TableUI.instance.seatContainor.transform.GetChild(k).GetComponent<PlayerSeat>().isBanker)
                        {
                            var currentBet = TableUI.instance.seatContainor.transform.GetChild(k).GetComponent<PlayerSeat>().playerBets;
                            // This adds to every seat flagged as banker, with no active check. A
                            // shown pot of 100 and a loser amount of 20 becomes 120.
                            TableUI.instance.seatContainor.transform.GetChild(k).GetComponent<PlayerSeat>().playerBets = currentBet + winLooseAmount;
                        }
                    }
                }

            }
        }

        // Winners run only after all losers have finished, so coins go into the banker's pot
        // before they come out of it.
        for (int i = 0; i < GameplaySfsEvents.LoadWinnerData.playerName.Length; i++)
        {
            for (int j = 0; j < TableUI.instance.seatContainor.transform.childCount; j++)
            {
                
                if (GameplaySfsEvents.LoadWinnerData.playerName[i] == TableUI.instance.seatContainor.transform.GetChild(j).GetComponent<PlayerSeat>().playerName && GameplaySfsEvents.LoadWinnerData.winLoss[i] == "win")
                {
                    var winAmount = TableUI.instance.seatContainor.transform.GetChild(j).GetComponent<PlayerSeat>().winAmount;
                    TableUI.instance.seatContainor.transform.GetChild(j).GetComponent<PlayerSeat>().ActivateHeader("WIN");
                    var winnerPos = TableUI.instance.seatContainor.transform.GetChild(j).GetComponent<PlayerSeat>().playerBetStatusObject.transform;
                    TableUI.instance.seatContainor.transform.GetChild(j).GetComponent<PlayerSeat>().WinnerCoinAnim(bankerPos, winnerPos);
                    yield return new WaitForSeconds(2f);
                    for (int k = 0; k < TableUI.instance.seatContainor.transform.childCount; k++)
                    {
                        if (TableUI.instance.seatContainor.transform.GetChild(k).GetComponent<PlayerSeat>().isBanker)
                        {
                            var currentBet = TableUI.instance.seatContainor.transform.GetChild(k).GetComponent<PlayerSeat>().playerBets;
                            Debug.Log("currentBet" + currentBet);
                            Debug.Log("winAmount" + winAmount);

                            // The winner's stored amount is subtracted. A pot of 120 with a win of
                            // 50 shows 70 until the final write.
                            TableUI.instance.seatContainor.transform.GetChild(k).GetComponent<PlayerSeat>().playerBets = currentBet - winAmount;
                        }
                    }
                    
                }

            }
        }

        // The running total shown above is only for display. It is replaced here by the server's
        // bankerPot for every seat flagged as banker.
        for (int i = 0; i < TableUI.instance.seatContainor.transform.childCount; i++)
        {

            if (TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().isBanker)
            {
                TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().playerBets = GameplaySfsEvents.LoadWinnerData.bankerPot;
            }
        }

        
        // for showing scores and score boards!! can be seen by all the players
        for (int i = 0; i < GameplaySfsEvents.LoadWinnerData.playerName.Length; i++)
        {
            for (int j = 0; j < TableUI.instance.seatContainor.transform.childCount; j++)
            {
                if (GameplaySfsEvents.LoadWinnerData.playerName[i] == TableUI.instance.seatContainor.transform.GetChild(j).GetComponent<PlayerSeat>().playerName)
                {
                    

                    // The winner highlight runs on every winning seat. The win sound plays only
                    // for the local player, and only when no "sound" PlayerPrefs key exists.
                    if(GameplaySfsEvents.LoadWinnerData.winLoss[i] == "win")
                    {
                        TableUI.instance.seatContainor.transform.GetChild(j).GetComponent<PlayerSeat>().OnWinnerAnim();

                        if (GameplaySfsEvents.LoadWinnerData.playerName[i] == UserStatics.username.Value && !PlayerPrefs.HasKey("sound"))
                        {
                            AudioPlayer.PlaySFX("win", 0f);
                        }
                    }

                    // Scores are indexed like playerName, so scores must be at least as long. Each
                    // score is shown as its ToString text.
                    TableUI.instance.seatContainor.transform.GetChild(j).GetComponent<PlayerSeat>().score = GameplaySfsEvents.LoadWinnerData.scores[i].ToString();

                }

            }
        }
    }

    /// <summary>
    /// Reveals cards that a player chose to open and shows the card-type popup on that seat. The
    /// local player's deal panel is also updated.
    /// </summary>
    public void OnPlayerOpenCardDataDistribute()
    {
        // A payload for any room other than the current table is dropped before any seat changes.
        if (GameStatics.currentRunningTable != GameplaySfsEvents.LoadPlayerOpenCard.roomName)
        {
            Debug.Log("You are not on same room!!");
            return;
        }
        for (int j = 0; j < GameplaySfsEvents.LoadPlayerOpenCard.playerName.Length; j++)
        {
            for (int i = 0; i < TableUI.instance.seatContainor.transform.childCount; i++)
            {

                if (TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().playerName == GameplaySfsEvents.LoadPlayerOpenCard.playerName)
                {
                    // playerCards is already a sequence, not a comma string, so each element turns
                    // into one card token through ToString. No "-1" check is made here.
                    string[] tempCards = GameplaySfsEvents.LoadPlayerOpenCard.playerCards.Select(x => x.ToString()).ToArray();
                    Debug.Log("result cards length : " + tempCards.Length);
                    TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().setPlayerCard = tempCards;
                    Debug.Log("activating cards!!--");
                    TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().EnablePlayerShowCard();
                    TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().ActivateMessagePopUp(GameplaySfsEvents.LoadPlayerOpenCard.cardType);
                }
            }
        }

        string card0 = string.Empty;
        string card1 = string.Empty;
        // tempPlayerCard[0] requires at least one card in the payload. card1 again ends as the
        // last non-empty token.
        for (int i = 0; i < GameplaySfsEvents.LoadPlayerOpenCard.playerName.Length; i++)
        {
            if (UserStatics.username.Value == GameplaySfsEvents.LoadPlayerOpenCard.playerName)
            {
                string[] tempPlayerCard = GameplaySfsEvents.LoadPlayerOpenCard.playerCards.Select(x => x.ToString()).ToArray();
                card0 = tempPlayerCard[0];

                for(int j = 0; j < tempPlayerCard.Length; j++)
                {
                    if (!string.IsNullOrEmpty(tempPlayerCard[j]))
                        card1 = tempPlayerCard[j];
                }
                DealCard.SetDealCards(card0, card1);
            }
        }
    }

    /// <summary>
    /// Applies a card drawn automatically for one player to that player's seat, and to the local
    /// deal panel when that player is the local user.
    /// </summary>
    public void OnPlayerAutoDrawCardDataDistribute()
    {
        for (int j = 0; j < TableUI.instance.seatContainor.transform.childCount; j++)
        {
            // The seat must be active, match the draw player's name, and have playerType set.
            // Otherwise no seat changes, but the local-user block below still runs.
            if (TableUI.instance.seatContainor.transform.GetChild(j).gameObject.activeSelf && TableUI.instance.seatContainor.transform.GetChild(j).GetComponent<PlayerSeat>().playerName == GameplaySfsEvents.LoadPlayerAutoCardDraw.drawCardPlayer && TableUI.instance.seatContainor.transform.GetChild(j).GetComponent<PlayerSeat>().playerType)
            {
                
                string[] tempCards = GameplaySfsEvents.LoadPlayerAutoCardDraw.card.Split(',');
                // This return leaves the whole method, so on "-1" the local deal panel is not
                // updated either.
                if(tempCards[0] == "-1")
                {
                    Debug.Log("cards ------- " + tempCards[0]);
                    return;
                }
                Debug.Log("setting card");
                TableUI.instance.seatContainor.transform.GetChild(j).GetComponent<PlayerSeat>().setPlayerCard = tempCards;
                Debug.Log("activating cards!!----");
                TableUI.instance.seatContainor.transform.GetChild(j).GetComponent<PlayerSeat>().EnablePlayerShowCard();
            }
        }
        string card0 = string.Empty;
        string card1 = string.Empty;
        if (UserStatics.username.Value == GameplaySfsEvents.LoadPlayerAutoCardDraw.drawCardPlayer)
        {
            string[] tempPlayerCard = GameplaySfsEvents.LoadPlayerAutoCardDraw.card.Split(',');
            card0 = tempPlayerCard[0];

            for (int j = 0; j < tempPlayerCard.Length; j++)
            {
                if (!string.IsNullOrEmpty(tempPlayerCard[j]))
                    card1 = tempPlayerCard[j];
            }
            DealCard.SetDealCards(card0, card1);
        }

    }

    /// <summary>
    /// Sets each distributed player's cards and runs the deal animation on every active seat named
    /// in the payload. cards must be at least as long as playerName.
    /// </summary>
    public void OnPlayerCardDistribute()
    {
        for (int i = 0; i < TableUI.instance.seatContainor.transform.childCount; i++)
        {
            for (int j = 0; j < GameplaySfsEvents.LoadCardDistributeData.playerName.Length; j++)
            {

                if (TableUI.instance.seatContainor.transform.GetChild(i).gameObject.activeSelf && TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().playerName == GameplaySfsEvents.LoadCardDistributeData.playerName[j])
                {
                    string[] tempCards = GameplaySfsEvents.LoadCardDistributeData.cards[j].Split(',');
                    // On "-1" the seat keeps its old cards, but the deal animation below still
                    // plays.
                    if (tempCards[0] != "-1")
                    {
                        TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().setPlayerCard = tempCards;
                    }

                    //Deal Card animation!
                    TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().DistributeCards();

                    string card0 = string.Empty;
                    string card1 = string.Empty;

                    // For the local player, the first token and the last non-empty token go to the
                    // deal panel, for example "4,8" gives 4 and 8.
                    if (UserStatics.username.Value == GameplaySfsEvents.LoadCardDistributeData.playerName[j])
                    {
                        string[] tempPlayerCard = GameplaySfsEvents.LoadCardDistributeData.cards[j].Split(',');
                        card0 = tempPlayerCard[0];

                        for (int k = 0; k < tempPlayerCard.Length; k++)
                        {
                            if (!string.IsNullOrEmpty(tempPlayerCard[k]))
                                card1 = tempPlayerCard[k];
                        }

                        DealCard.SetDealCards(card0, card1);
                    }
                }
            }
        }
    }


    /// <summary>
    /// Clears the table for a new round. Only active seats are reset, and inactive seats keep
    /// whatever card and component state they had. The StartClock countdown is not stopped here. If
    /// it is still running, it only hides the already hidden popup when it reaches zero.
    /// </summary>
    public void OnGameRestartDataDistribute()
    {
        TableUI.instance.drawDealtPopUp.SetActive(false);
        for (int i=0; i  < TableUI.instance.seatContainor.transform.childCount; i++)
        {
            if(TableUI.instance.seatContainor.transform.GetChild(i).gameObject.activeSelf)
            {
                TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().ResetPlayerShowCard();
                TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().ResetPlayerHideCard();
                TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().ResetPlayerComponent();
            }
           
        }
    }

    /// <summary>
    /// Handles a manual draw: the drawer's active seat gets the new cards and a card-type popup,
    /// and the local drawer's deal panel is refreshed.
    /// </summary>
    public void OnPlayerDrawCardDataDistribute()
    {
        for (int i = 0; i < TableUI.instance.seatContainor.transform.childCount; i++)
        {
            if (TableUI.instance.seatContainor.transform.GetChild(i).gameObject.activeSelf && TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().playerName == GameplaySfsEvents.LoadPLayerDrawCardData.drawCardPlayer)
            {
                string[] tempCards = GameplaySfsEvents.LoadPLayerDrawCardData.cards.Split(',');
                Debug.Log("GameplaySfsEvents.LoadPLayerDrawCardData.cards : " + GameplaySfsEvents.LoadPLayerDrawCardData.cards);
                // Returns from the whole method, so a "-1" draw also skips the local deal panel
                // update.
                if (tempCards[0] == "-1")
                {
                    return;
                }
                Debug.Log("setting card" + tempCards[0]);
                TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().setPlayerCard = tempCards;
                Debug.Log("activating cards!!");
                TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().EnablePlayerShowCard();
                TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().ActivateMessagePopUp(GameplaySfsEvents.LoadPLayerDrawCardData.cardType);
            }
        }

        string card0 = string.Empty;
        string card1 = string.Empty;
        if (UserStatics.username.Value == GameplaySfsEvents.LoadPLayerDrawCardData.drawCardPlayer)
        {
            string[] tempPlayerCard = GameplaySfsEvents.LoadPLayerDrawCardData.cards.Split(',');
            card0 = tempPlayerCard[0];

            for (int k = 0; k < tempPlayerCard.Length; k++)
            {
                if (!string.IsNullOrEmpty(tempPlayerCard[k]))
                    card1 = tempPlayerCard[k];
            }
            // Checked after card1 is computed, so a "-1" draw for the local player leaves the
            // draw/hold controls and the deal cards as they were.
            if (card0 == "-1")
            {
                return;
            }
            // The controls are switched before the animation plays, and the cards are set after it
            // starts, in that order.
            DealCard.OnDisableDrawAndHold(false);
            DealCard.DealCardObjectAnim();
            DealCard.SetDealCards(card0, card1);
        }
    }

    /// <summary>
    /// Ends the turn of the player whose card type was announced, then shows that card type on the
    /// player's seat.
    /// </summary>
    public void OnPlayerCardTypePopulate()
    {
        for (int i = 0; i < TableUI.instance.seatContainor.transform.childCount; i++)
        {
            // The first seat with that name has its turn cleared, active or not, and the loop then
            // stops.
            if (TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().playerName == GameplaySfsEvents.LoadPlayerCardType.placeByName)
            {
                TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().setTurn = false;
                break;
            }
        }

        for (int i =0; i < TableUI.instance.seatContainor.transform.childCount; i++)
        {
            // The popup needs an active seat with playerType set and a non-empty cardType. A blank
            // card type still ends the turn above.
            if (TableUI.instance.seatContainor.transform.GetChild(i).gameObject.activeSelf && TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().playerType && TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().playerName == GameplaySfsEvents.LoadPlayerCardType.placeByName && !String.IsNullOrEmpty(GameplaySfsEvents.LoadPlayerCardType.cardType))
            {
                    TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().ActivateMessagePopUp(GameplaySfsEvents.LoadPlayerCardType.cardType);
            }
        }
    }

    /// <summary>
    /// Every seat named as banker, including inactive ones, gets a popup of the warning value
    /// followed by " Warning". A value of 2 shows "2 Warning".
    /// </summary>
    public void DistributeBankerWarningData()
    {
        Debug.Log("banker warning !! ");
        for(int i = 0; i <TableUI.instance.seatContainor.transform.childCount; i++)
        {
            if (TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().playerName == GameplaySfsEvents.BankerWarning.bankerName)
            {
                TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().ActivateMessagePopUp(GameplaySfsEvents.BankerWarning.bankerWarning.ToString() + " Warning");
            }
        }
    }

    /// <summary>
    /// Shows the message on each seat whose name equals the sender. A sender with no seat produces
    /// no popup.
    /// </summary>
    public void DistributeMesageData()
    {
        for (int i=0; i < TableUI.instance.seatContainor.transform.childCount; i++)
        {
            if (TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().playerName == GameplaySfsEvents.LoadMessageData.SenderName)
            {
                TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().ActivateMessagePopUp(GameplaySfsEvents.LoadMessageData.message);
            }
        }
    }

    /// <summary>
    /// Copies new balances onto active seats by name. Index j of playerName and playerAmount must
    /// refer to the same player.
    /// </summary>
    public void DistributeUpdateAmountData()
    {
        for (int i = 0; i < TableUI.instance.seatContainor.transform.childCount; i++)
        {
            for (int j = 0; j < GameplaySfsEvents.LoadUpdateAmountOfUser.playerName.Length; j++)
            {
                if (TableUI.instance.seatContainor.transform.GetChild(i).gameObject.activeSelf && TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().playerName == GameplaySfsEvents.LoadUpdateAmountOfUser.playerName[j])
                {
                    TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().playerAmount = GameplaySfsEvents.LoadUpdateAmountOfUser.playerAmount[j];
                }
            }
        }
    }

    /// <summary>
    /// Reveals the local player's own cards on that player's active seat, using whatever card list
    /// the seat already holds.
    /// </summary>
    private void EnablePlayerCard()
    {
        for (int i = 0; i < TableUI.instance.seatContainor.transform.childCount; i++)
        {
            if (TableUI.instance.seatContainor.transform.GetChild(i).gameObject.activeSelf && TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().playerName == UserStatics.username.Value)
            {
                TableUI.instance.seatContainor.transform.GetChild(i).GetComponent<PlayerSeat>().EnablePlayerShowCard();
            }
        }
    }

    /// <summary>
    /// Stops the draw countdown by name, so the popup is not hidden when the timer would reach
    /// zero. The popup's visibility is left unchanged here.
    /// </summary>
    public void OnDoneButtonClick()
    {
        StopCoroutine("StartClock");
    }
}
