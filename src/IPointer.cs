/*
 * Turns clicks on blackjack table buttons into game actions, one component per button, with its
 * BUTTON value picking the branch in OnButtonClick. Every branch works through shared singletons:
 * BlackJackStatics holds round flags and per-slot values, ConditionalUI owns panels, stacks and
 * turn flow, CoinsAnimations.target names the bet slot being acted on, and SFSBlackJack sends
 * requests to the server. Hit and Yes_Hit share one send path: a hand from 17 to 20 first opens a
 * confirmation panel, and Yes_Hit then sends the hit without asking again. Insurance and even
 * money walk the slots one at a time by popping ConditionalUI stacks. Exit_Yes runs a chain: the
 * server request, then leaving the SmartFox room, then loading the lobby scene.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using BlackJack;
using UnityEngine.UI;
using Sfs2X.Entities.Data;
using Sfs2X.Entities;
using UnityEngine.SceneManagement;

/// <summary>
/// Unity calls OnPointerClick through IPointerClickHandler when the pointer is pressed and released
/// over this object. That needs an EventSystem in the scene and a raycast target on the object.
/// </summary>
public class IPointer : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// The action this button triggers. It is public so Unity serializes a separate value for each
    /// button object that carries this component.
    /// </summary>
    public BUTTON button;

    #region IPointerClickHandler implementation  
    /// <summary>  
    /// Called when [pointer click].  
    /// </summary>  
    /// <param name="eventData">Event data.</param>
    public void OnPointerClick(PointerEventData eventData)
    {
        Debug.Log("Inside " + button);


        // Stand, clear, hit and double pass through the shared ButtonPressed latch. The action
        // still runs exactly once either way: on the first press the flag is set and the method
        // returns early, and if the flag is already true, control falls through to the call below.
        if ((button == BUTTON.standButton || button == BUTTON.clearButton || button == BUTTON.hittButton || button == BUTTON.doubleButton))
        {
            if (!ConditionalUI.Instance.ButtonPressed)
            {
                // The flag is set before dispatch, so it already reads true while the chosen
                // action runs.
                ConditionalUI.Instance.ButtonPressed = true;
                OnButtonClick(button);
                // This return stops the same click from being dispatched a second time by the call
                // below.
                return;
            }

        }
        // Every other button comes here, and so do the four latched buttons when ButtonPressed was
        // already true.
        OnButtonClick(button);
    }
    #endregion

    /// <summary>  
    /// Raises the button click event.  
    /// </summary>  
    /// <param name="buttonType">Button type.</param>
    private void OnButtonClick(BUTTON buttonType)
    {
        switch (buttonType)
        {
            case BUTTON.splitButton:
                // The split flags and splitTurn = 1 are set only on the first split of the round.
                // Later split clicks skip this block and only send the server request below.
                if (!BlackJackStatics.Instance.alreadySplit)
                {
                    BlackJackStatics.Instance.splitClicked = true;
                    BlackJackStatics.Instance.isSplitting = true;
                    BlackJackStatics.Instance.once = true;
                    BlackJackStatics.Instance.splitTurn = 1;
                }

                // The server split request goes out whether or not the hand was already split.
                SFSBlackJack.Instance.onSplitCard();
                switch (CoinsAnimations.Instance.target.tag)
                {
                    case "betSlot1":
                        break;
                    case "betSlot2":
                        break;
                    case "betSlot3":
                        break;
                }
                break;
            case BUTTON.standButton:
                // The stand sound plays before any check, so it is heard even when standDone makes
                // the rest a no-op.
                AudioPlayer.PlaySFX("stand");
                // With no split cards left, splitting is switched off and the split turn pointer
                // is disabled. The isSplitting test just below then takes the normal stand path.
                if (ConditionalUI.Instance.splitCards.Count <= 0)
                {
                    BlackJackStatics.Instance.isSplitting = false;


                    ConditionalUI.Instance.DisableTurnPointerSplit();

                }
                // isSplitting chooses between a whole-hand stand sent to the server and a stand on
                // the current split hand, which OnStandClickSplit handles.
                if (!BlackJackStatics.Instance.isSplitting)
                {
                    // standDone guards against sending a second stand request for the same hand.
                    if (!ConditionalUI.Instance.standDone)
                    {
                        SFSBlackJack.Instance.onStand();
                        BlackJackStatics.Instance.isHitAllowed = true;
                        BlackJackStatics.Instance.isStand = true;
                        BlackJackStatics.Instance.isDouble = true;
                        ConditionalUI.Instance.showButton();
                        // showButton runs before disableButton. Swapping the two would change
                        // which controls stay active after a stand.
                        ConditionalUI.Instance.disableButton();
                        // Stack<T>.Pop throws InvalidOperationException on an empty stack, so the
                        // count is checked first.
                        if (ConditionalUI.Instance.standStack.Count > 0)
                        {
                            ConditionalUI.Instance.standStack.Pop();
                        }

                        ConditionalUI.Instance.OnStandClick();

                        // The turn pointer moves on only after the stand bookkeeping above is
                        // done.
                        TurnChange.Instance.changeTurnPointer();
                        Debug.Log("Stand done!!");
                    }
                }
                else
                {
                    ConditionalUI.Instance.OnStandClickSplit();
                }
                break;


            case BUTTON.hittButton:
                AudioPlayer.PlaySFX("hit");
                // Hand values are kept as strings. n only receives the TryParse output, and the
                // int.Parse calls below re-read a string TryParse has just accepted.
                Debug.Log("Inside hit : " + BlackJackStatics.Instance.splitIndex);
                Debug.Log("CoinsAnimations.Instance.target.tag : " + CoinsAnimations.Instance.target.tag);
                int n;
                // While playerIsHitting is true, the hit button does nothing.
                if (!BlackJackStatics.Instance.playerIsHitting)
                {
                    // On a split hand, splitIndex 0 reads firstSlot1SplitCardsvalue and splitIndex
                    // 1 reads firstSlot2SplitCardsvalue.
                    if (BlackJackStatics.Instance.isSplitting)
                    {

                        // For example, with splitIndex 1 and a value of "18", 18 is at least 17
                        // and below 21. The confirmation panel opens showing "18", and no hit is
                        // sent.
                        if (int.TryParse(BlackJackStatics.Instance.firstSlot2SplitCardsvalue, out n) && BlackJackStatics.Instance.splitIndex == 1)
                        {

                            if ((((int.Parse(BlackJackStatics.Instance.firstSlot2SplitCardsvalue) >= 17) && (int.Parse(BlackJackStatics.Instance.firstSlot2SplitCardsvalue) < 21)))
                                && (BlackJackStatics.Instance.splitIndex == 1))
                            {
                                ConditionalUI.Instance.Hit17hitPanel.SetActive(true);
                                ConditionalUI.Instance.Hit17hitPanelNumber.GetComponent<Text>().text = BlackJackStatics.Instance.firstSlot2SplitCardsvalue;
                                // This break leaves the whole hittButton case, so the hit waits
                                // until Yes_Hit is pressed.
                                break;
                            }

                        }
                        else if (int.TryParse(BlackJackStatics.Instance.firstSlot1SplitCardsvalue, out n) && BlackJackStatics.Instance.splitIndex == 0)
                        {

                            if ((((int.Parse(BlackJackStatics.Instance.firstSlot1SplitCardsvalue) >= 17) && (int.Parse(BlackJackStatics.Instance.firstSlot1SplitCardsvalue) < 21)))
                                && (BlackJackStatics.Instance.splitIndex == 0))
                            {
                                ConditionalUI.Instance.Hit17hitPanel.SetActive(true);
                                ConditionalUI.Instance.Hit17hitPanelNumber.GetComponent<Text>().text = BlackJackStatics.Instance.firstSlot1SplitCardsvalue;
                                break;
                            }

                        }
                        // This is the second pass, which actually sends the hit. A numeric value
                        // below 21 hits (for example "12"), a value that does not parse hits
                        // anyway, and 21 or more sends nothing.
                        if (int.TryParse(BlackJackStatics.Instance.firstSlot2SplitCardsvalue, out n) && BlackJackStatics.Instance.splitIndex == 1)
                        {

                            if ((((int.Parse(BlackJackStatics.Instance.firstSlot2SplitCardsvalue) < 21)) && (BlackJackStatics.Instance.splitIndex == 1)))
                            {
                                SFSBlackJack.Instance.onHit();
                            }


                        }
                        else if (BlackJackStatics.Instance.splitIndex == 1)
                        {
                            SFSBlackJack.Instance.onHit();
                        }
                        // Same rule for the first split hand. Only one of the two splitIndex
                        // blocks can match, so at most one hit is sent.
                        if (int.TryParse(BlackJackStatics.Instance.firstSlot1SplitCardsvalue, out n) && BlackJackStatics.Instance.splitIndex == 0)
                        {

                            if ((((int.Parse(BlackJackStatics.Instance.firstSlot1SplitCardsvalue) < 21)) && (BlackJackStatics.Instance.splitIndex == 0)))
                            {
                                SFSBlackJack.Instance.onHit();
                            }
                        }
                        else if (BlackJackStatics.Instance.splitIndex == 0)
                        {
                            SFSBlackJack.Instance.onHit();
                        }
                    }
                    else
                    {



                        // Without a split, the tag of the current bet-slot target picks the slot.
                        // betSlot1 to betSlot3 map to indexOfSlot 1 to 3 and to slotHandValue
                        // indexes 0 to 2.
                        switch (CoinsAnimations.Instance.target.tag)
                        {

                            case "betSlot1":
                                SFSBlackJack.Instance.indexOfSlot = 1;

                                // Only a numeric hand value caps the label's auto-size at 48 and
                                // is checked against the 17–20 range.
                                if (int.TryParse(BlackJackStatics.Instance.slotHandValue[0], out n))
                                {
                                    Slots.Instance.slotHandValue[0].resizeTextMaxSize = 48;
                                    if (((int.Parse(BlackJackStatics.Instance.slotHandValue[0]) >= 17) && (int.Parse(BlackJackStatics.Instance.slotHandValue[0]) < 21)))
                                    {
                                        ConditionalUI.Instance.Hit17hitPanel.SetActive(true);
                                        ConditionalUI.Instance.Hit17hitPanelNumber.GetComponent<Text>().text = BlackJackStatics.Instance.slotHandValue[0];
                                        // A hand of 17, 18, 19 or 20 opens the confirmation panel
                                        // showing that value and returns before any hit is sent.
                                        return;
                                    }
                                }
                                break;

                            case "betSlot2":
                                SFSBlackJack.Instance.indexOfSlot = 2;

                                if (int.TryParse(BlackJackStatics.Instance.slotHandValue[1], out n))
                                {
                                    Slots.Instance.slotHandValue[1].resizeTextMaxSize = 48;
                                    if (((int.Parse(BlackJackStatics.Instance.slotHandValue[1]) >= 17) && (int.Parse(BlackJackStatics.Instance.slotHandValue[1]) < 21)))
                                    {
                                        ConditionalUI.Instance.Hit17hitPanel.SetActive(true);
                                        ConditionalUI.Instance.Hit17hitPanelNumber.GetComponent<Text>().text = BlackJackStatics.Instance.slotHandValue[1];

                                        return;
                                    }
                                }

                                break;

                            case "betSlot3":
                                SFSBlackJack.Instance.indexOfSlot = 3;

                                if (int.TryParse(BlackJackStatics.Instance.slotHandValue[2], out n))
                                {
                                    Slots.Instance.slotHandValue[2].resizeTextMaxSize = 48;
                                    if (((int.Parse(BlackJackStatics.Instance.slotHandValue[2]) >= 17) && (int.Parse(BlackJackStatics.Instance.slotHandValue[2]) < 21)))
                                    {
                                        ConditionalUI.Instance.Hit17hitPanel.SetActive(true);
                                        ConditionalUI.Instance.Hit17hitPanelNumber.GetComponent<Text>().text = BlackJackStatics.Instance.slotHandValue[2];
                                        return;
                                    }
                                }

                                break;


                        }
                        // These logs show all three hand values and the chosen slot, whichever
                        // slot is being hit.
                        Debug.Log("BlackJackStatics.Instance.slotHandValue [0] : " + BlackJackStatics.Instance.slotHandValue[0]);
                        Debug.Log("BlackJackStatics.Instance.slotHandValue [1] : " + BlackJackStatics.Instance.slotHandValue[1]);
                        Debug.Log("BlackJackStatics.Instance.slotHandValue [2] : " + BlackJackStatics.Instance.slotHandValue[2]);
                        Debug.Log("SFSBlackJack.Instance.indexOfSlot : " + SFSBlackJack.Instance.indexOfSlot);

                        // If the target's tag matched none of the three cases, indexOfSlot keeps
                        // whatever value it already held, and that slot is the one tested here.
                        if (int.TryParse(BlackJackStatics.Instance.slotHandValue[0], out n) && SFSBlackJack.Instance.indexOfSlot == 1)
                        {

                            if ((((int.Parse(BlackJackStatics.Instance.slotHandValue[0]) < 21)) && (SFSBlackJack.Instance.indexOfSlot == 1)))
                            {
                                SFSBlackJack.Instance.onHit();
                            }


                        }
                        else if (SFSBlackJack.Instance.indexOfSlot == 1)
                        {
                            SFSBlackJack.Instance.onHit();
                        }

                        // Same rule for slot 2. A parsed value below 21 hits, an unparsable value
                        // hits, and 21 or more does not.
                        if (int.TryParse(BlackJackStatics.Instance.slotHandValue[1], out n) && SFSBlackJack.Instance.indexOfSlot == 2)
                        {

                            if ((((int.Parse(BlackJackStatics.Instance.slotHandValue[1]) < 21)) && (SFSBlackJack.Instance.indexOfSlot == 2)))
                            {
                                SFSBlackJack.Instance.onHit();
                            }

                        }
                        else if (SFSBlackJack.Instance.indexOfSlot == 2)
                        {
                            SFSBlackJack.Instance.onHit();
                        }

                        // Same rule for slot 3. Because indexOfSlot holds a single value, at most
                        // one of these three blocks sends a hit.
                        if (int.TryParse(BlackJackStatics.Instance.slotHandValue[2], out n) && SFSBlackJack.Instance.indexOfSlot == 3)
                        {

                            if ((((int.Parse(BlackJackStatics.Instance.slotHandValue[2]) < 21)) && (SFSBlackJack.Instance.indexOfSlot == 3)))
                            {
                                SFSBlackJack.Instance.onHit();
                            }

                        }
                        else if (SFSBlackJack.Instance.indexOfSlot == 3)
                        {
                            SFSBlackJack.Instance.onHit();
                        }
                    }

                }

                break;
            case BUTTON.dealButton:
                AudioPlayer.PlaySFX("carddeal");
                // The deal sound is played first, then the deal request is sent to the server.
                SFSBlackJack.Instance.onDeal();
                break;
            case BUTTON.clearButton:
                AudioPlayer.PlaySFX("clear");
                // Clear and Clear All each delegate entirely to ConditionalUI after their sound.
                ConditionalUI.Instance.Clear();
                break;
            case BUTTON.clearAllButton:
                AudioPlayer.PlaySFX("clearall");
                ConditionalUI.Instance.ClearAll();
                break;
            case BUTTON.doubleButton:
                AudioPlayer.PlaySFX("double");
                // Double first checks the static real_money balance against the total bet on the
                // target slot. For example, a balance of 50 against a bet of 100 shows the
                // insufficient-amount panel and returns without sending the double.
                switch (CoinsAnimations.Instance.target.tag)
                {

                    case "betSlot1":
                        if (BlackJackStatics.real_money < CoinsAnimations.Instance.betTotalAmount[0])
                        {
                            ConditionalUI.Instance.InSufficientAmount.SetActive(true);
                            return;
                        }
                        // doubleSlotNumber is 1-based like indexOfSlot. The card animation target
                        // is pointed at that slot's card area before the request goes out.
                        BlackJackStatics.Instance.doubleSlotNumber = 1;
                        CardAnimPositions.Instance.target = Slots.Instance.CardSlot[0];
                        break;
                    case "betSlot2":
                        if (BlackJackStatics.real_money < CoinsAnimations.Instance.betTotalAmount[1])
                        {
                            ConditionalUI.Instance.InSufficientAmount.SetActive(true);
                            return;
                        }
                        BlackJackStatics.Instance.doubleSlotNumber = 2;
                        CardAnimPositions.Instance.target = Slots.Instance.CardSlot[1];
                        break;
                    case "betSlot3":
                        if (BlackJackStatics.real_money < CoinsAnimations.Instance.betTotalAmount[2])
                        {
                            ConditionalUI.Instance.InSufficientAmount.SetActive(true);
                            return;
                        }
                        BlackJackStatics.Instance.doubleSlotNumber = 3;
                        CardAnimPositions.Instance.target = Slots.Instance.CardSlot[2];
                        break;
                }

                SFSBlackJack.Instance.OnDouble();
                // distribute is set to false right after the double request is issued.
                CardAnimPositions.Instance.distribute = false;
                break;

            case BUTTON.Insurance_Yes:
                Debug.Log("inside BUTTON.Insurance_Yes ");
                // CurrentInsuranceSlot returns a 1-based slot number, so subtracting 1 gives the
                // array index. For slot 2, index 1 is marked insured and insuranceAmt[1] takes
                // insuranceBets[1].
                BlackJackStatics.Instance.insuranceSlotNumber = ConditionalUI.Instance.CurrentInsuranceSlot();
                BlackJackStatics.Instance.isInsurancetoAll[BlackJackStatics.Instance.insuranceSlotNumber - 1] = true;

                BlackJackStatics.Instance.insuranceAmt[BlackJackStatics.Instance.insuranceSlotNumber - 1] = BlackJackStatics.Instance.insuranceBets[BlackJackStatics.Instance.insuranceSlotNumber - 1];
                ConditionalUI.Instance.GenerateInusranceOnSingleSlot();

                Debug.Log("BlackJackStatics.Instance.insuranceSlotNumber : " + BlackJackStatics.Instance.insuranceSlotNumber);
                // After this slot is recorded, InsuranceTraverse runs and the next slot, if any,
                // is taken from insuranceStack.
                ConditionalUI.Instance.InsuranceTraverse();
                if (ConditionalUI.Instance.insuranceStack.Count > 0)
                {
                    // Peek and then Pop yield the same GameObject. It becomes the coin target, is
                    // highlighted, and NextInsuranceSlot sets it up for the next answer.
                    GameObject nextSlot = ConditionalUI.Instance.insuranceStack.Peek();
                    CoinsAnimations.Instance.target = nextSlot;
                    ConditionalUI.Instance.insuranceStack.Pop();

                    ConditionalUI.Instance.BetHighLight(nextSlot);
                    ConditionalUI.Instance.NextInsuranceSlot(nextSlot);

                }
                break;
            case BUTTON.Insurance_YesToAll:
                // Slots whose hand label reads "BJ" are skipped. Their insurance flag and amount
                // are left unchanged.
                if (Slots.Instance.slotHandValue[0].text != "BJ")
                {
                    BlackJackStatics.Instance.isInsurancetoAll[0] = true;
                    BlackJackStatics.Instance.insuranceAmt[0] = BlackJackStatics.Instance.insuranceBets[0];
                }
                if (Slots.Instance.slotHandValue[1].text != "BJ")
                {
                    BlackJackStatics.Instance.isInsurancetoAll[1] = true;
                    BlackJackStatics.Instance.insuranceAmt[1] = BlackJackStatics.Instance.insuranceBets[1];

                }
                if (Slots.Instance.slotHandValue[2].text != "BJ")
                {
                    BlackJackStatics.Instance.isInsurancetoAll[2] = true;
                    BlackJackStatics.Instance.insuranceAmt[2] = BlackJackStatics.Instance.insuranceBets[2];
                }
                // Insurance markers are generated for all slots, then the insurance phase is
                // closed and its controls disabled.
                ConditionalUI.Instance.GenerateInsuranceOnAllSlots();
                ConditionalUI.Instance.InsuranceDone();
                ConditionalUI.Instance.DisableInsurance();
                break;
            case BUTTON.Insurance_No:
                BlackJackStatics.Instance.insuranceSlotNumber = ConditionalUI.Instance.CurrentInsuranceSlot();
                // The current slot is marked not insured. insuranceSlotNumber is then set to -1,
                // and the walk continues to the next slot the same way as Insurance_Yes.
                BlackJackStatics.Instance.isInsurancetoAll[BlackJackStatics.Instance.insuranceSlotNumber - 1] = false;

                BlackJackStatics.Instance.insuranceSlotNumber = -1;
                ConditionalUI.Instance.InsuranceTraverse();
                if (ConditionalUI.Instance.insuranceStack.Count > 0)
                {
                    GameObject nextSlot = ConditionalUI.Instance.insuranceStack.Peek();
                    CoinsAnimations.Instance.target = nextSlot;
                    ConditionalUI.Instance.insuranceStack.Pop();

                    ConditionalUI.Instance.BetHighLight(nextSlot);
                    ConditionalUI.Instance.NextInsuranceSlot(nextSlot);


                }
                break;
            case BUTTON.Insurance_NoToAll:
                // All three slots lose their insurance flag and amount, whatever was chosen for
                // them earlier.
                BlackJackStatics.Instance.isInsurancetoAll[0] = false;
                BlackJackStatics.Instance.isInsurancetoAll[1] = false;
                BlackJackStatics.Instance.isInsurancetoAll[2] = false;
                BlackJackStatics.Instance.insuranceAmt[0] = 0;
                BlackJackStatics.Instance.insuranceAmt[1] = 0;
                BlackJackStatics.Instance.insuranceAmt[2] = 0;
                // Destroy removes each insurance marker object. The list itself is not emptied
                // here.
                foreach (GameObject a in ConditionalUI.Instance.insurancePrefabslist)
                {
                    Destroy(a);
                }

                BlackJackStatics.Instance.insuranceSlotNumber = -1;
                ConditionalUI.Instance.InsuranceDone();
                break;

            case BUTTON.EvenMoney_Yes:
                // Even money reuses CurrentInsuranceSlot for the 1-based slot number. It records
                // the slot's insurance bet as the even-money amount.
                BlackJackStatics.Instance.insuranceSlotNumber = ConditionalUI.Instance.CurrentInsuranceSlot();
                BlackJackStatics.Instance.evenMoneyStatus[BlackJackStatics.Instance.insuranceSlotNumber - 1] = true;
                BlackJackStatics.Instance.EvenAmt[BlackJackStatics.Instance.insuranceSlotNumber - 1] = BlackJackStatics.Instance.insuranceBets[BlackJackStatics.Instance.insuranceSlotNumber - 1];
                ConditionalUI.Instance.GenerateEvenMoneyOnSingleSlot();
                // The even-money walk mirrors insurance: EvenMoneyTraverse runs, then the next
                // slot is popped from evenMoneyStack, targeted and highlighted.
                ConditionalUI.Instance.EvenMoneyTraverse();
                if (ConditionalUI.Instance.evenMoneyStack.Count > 0)
                {
                    GameObject nextSlot = ConditionalUI.Instance.evenMoneyStack.Peek();
                    CoinsAnimations.Instance.target = nextSlot;
                    ConditionalUI.Instance.evenMoneyStack.Pop();

                    ConditionalUI.Instance.BetHighLight(nextSlot);
                    ConditionalUI.Instance.NextEvenMoneySlot(nextSlot);

                }
                break;

            case BUTTON.EvenMoney_No:
                BlackJackStatics.Instance.insuranceSlotNumber = ConditionalUI.Instance.CurrentInsuranceSlot();
                // Declining marks the slot false and zeroes its EvenAmt before moving on to the
                // next slot.
                BlackJackStatics.Instance.evenMoneyStatus[BlackJackStatics.Instance.insuranceSlotNumber - 1] = false;
                BlackJackStatics.Instance.EvenAmt[BlackJackStatics.Instance.insuranceSlotNumber - 1] = 0;
                ConditionalUI.Instance.EvenMoneyTraverse();
                if (ConditionalUI.Instance.evenMoneyStack.Count > 0)
                {
                    GameObject nextSlot = ConditionalUI.Instance.evenMoneyStack.Peek();
                    CoinsAnimations.Instance.target = nextSlot;
                    ConditionalUI.Instance.evenMoneyStack.Pop();

                    ConditionalUI.Instance.BetHighLight(nextSlot);
                    ConditionalUI.Instance.NextEvenMoneySlot(nextSlot);


                }
                break;
            case BUTTON.InSufficient_Balance:
                // This only closes the insufficient-balance panel.
                ConditionalUI.Instance.InSufficientAmount.SetActive(false);
                break;

            case BUTTON.InSufficient_BalanceSplit:
                // The split sound plays while the split insufficient-balance panel is closed.
                AudioPlayer.PlaySFX("split");
                ConditionalUI.Instance.InSufficientAmountSplit.SetActive(false);
                break;

            case BUTTON.Exit_Yes:
                // Exiting asks the server to take the player off the table; onLeaveSuccess then
                // leaves the room and loads the lobby.
                BlackJackHandlers.UserLeaveRoom(onLeaveSuccess, onLeaveFailure);
                break;

            case BUTTON.Exit_No:
                // Declining to exit only hides the exit panel.
                ConditionalUI.Instance.exit_Panel.SetActive(false);
                break;
            // Yes_Hit confirms a hit on a hand of 17 to 20. It repeats the send rules of
            // hittButton without the range prompt and without the playerIsHitting guard.
            case BUTTON.Yes_Hit:
                if (BlackJackStatics.Instance.isSplitting)
                {

                    // On a split hand, the value chosen by splitIndex must parse below 21, or not
                    // parse at all, for the hit to be sent.
                    if (int.TryParse(BlackJackStatics.Instance.firstSlot2SplitCardsvalue, out n) && BlackJackStatics.Instance.splitIndex == 1)
                    {

                        if ((((int.Parse(BlackJackStatics.Instance.firstSlot2SplitCardsvalue) < 21)) && (BlackJackStatics.Instance.splitIndex == 1)))
                        {
                            SFSBlackJack.Instance.onHit();
                        }


                    }
                    else if (BlackJackStatics.Instance.splitIndex == 1)
                    {
                        SFSBlackJack.Instance.onHit();
                    }
                    if (int.TryParse(BlackJackStatics.Instance.firstSlot1SplitCardsvalue, out n) && BlackJackStatics.Instance.splitIndex == 0)
                    {

                        if ((((int.Parse(BlackJackStatics.Instance.firstSlot1SplitCardsvalue) < 21)) && (BlackJackStatics.Instance.splitIndex == 0)))
                        {
                            SFSBlackJack.Instance.onHit();
                        }
                    }
                    else if (BlackJackStatics.Instance.splitIndex == 0)
                    {
                        SFSBlackJack.Instance.onHit();
                    }
                }
                else
                {

                    // Without a split, the target's tag picks indexOfSlot. An unmatched tag keeps
                    // the earlier value.
                    switch (CoinsAnimations.Instance.target.tag)
                    {

                        case "betSlot1":
                            SFSBlackJack.Instance.indexOfSlot = 1;

                            break;

                        case "betSlot2":
                            SFSBlackJack.Instance.indexOfSlot = 2;

                            break;

                        case "betSlot3":
                            SFSBlackJack.Instance.indexOfSlot = 3;
                            break;


                    }
                    Debug.Log("BlackJackStatics.Instance.slotHandValue [0] : " + BlackJackStatics.Instance.slotHandValue[0]);
                    Debug.Log("BlackJackStatics.Instance.slotHandValue [1] : " + BlackJackStatics.Instance.slotHandValue[1]);
                    Debug.Log("BlackJackStatics.Instance.slotHandValue [2] : " + BlackJackStatics.Instance.slotHandValue[2]);
                    Debug.Log("SFSBlackJack.Instance.indexOfSlot : " + SFSBlackJack.Instance.indexOfSlot);

                    // Exactly the send rules of the hittButton case: a parsed value below 21 hits,
                    // an unparsable value hits, and 21 or more does not.
                    if (int.TryParse(BlackJackStatics.Instance.slotHandValue[0], out n) && SFSBlackJack.Instance.indexOfSlot == 1)
                    {

                        if ((((int.Parse(BlackJackStatics.Instance.slotHandValue[0]) < 21)) && (SFSBlackJack.Instance.indexOfSlot == 1)))
                        {
                            SFSBlackJack.Instance.onHit();
                        }


                    }
                    else if (SFSBlackJack.Instance.indexOfSlot == 1)
                    {
                        SFSBlackJack.Instance.onHit();
                    }

                    if (int.TryParse(BlackJackStatics.Instance.slotHandValue[1], out n) && SFSBlackJack.Instance.indexOfSlot == 2)
                    {

                        if ((((int.Parse(BlackJackStatics.Instance.slotHandValue[1]) < 21)) && (SFSBlackJack.Instance.indexOfSlot == 2)))
                        {
                            SFSBlackJack.Instance.onHit();
                        }

                    }
                    else if (SFSBlackJack.Instance.indexOfSlot == 2)
                    {
                        SFSBlackJack.Instance.onHit();
                    }
                    if (int.TryParse(BlackJackStatics.Instance.slotHandValue[2], out n) && SFSBlackJack.Instance.indexOfSlot == 3)
                    {

                        if ((((int.Parse(BlackJackStatics.Instance.slotHandValue[2]) < 21)) && (SFSBlackJack.Instance.indexOfSlot == 3)))
                        {
                            SFSBlackJack.Instance.onHit();
                        }

                    }
                    else if (SFSBlackJack.Instance.indexOfSlot == 3)
                    {
                        SFSBlackJack.Instance.onHit();
                    }

                }
                // The confirmation panel is closed whether or not a hit was sent.
                ConditionalUI.Instance.Hit17hitPanel.SetActive(false);
                break;
            case BUTTON.No_Hit:
                // Declining simply closes the panel, so no hit is sent.
                ConditionalUI.Instance.Hit17hitPanel.SetActive(false);
                break;

            case BUTTON.New_Game:
                Debug.Log("Resetting By Default Coin");
                // The selected coin goes back to the start coin, and its amount comes from
                // CoinValue of that prefab's tag. The highlight is then redrawn from
                // SFSBlackJack's coinHighlight.
                CoinHighlight.Instance.SetCoinprefab(CoinHighlight.Instance.startCoinPrefab);
                CoinsAnimations.Instance.currentSelectedCoinAmount = CoinsAnimations.Instance.CoinValue(CoinHighlight.Instance.startCoinPrefab.tag);
                CoinHighlight.Instance.DisableHighLightCoin();
                CoinHighlight.Instance.CoinHighlights(SFSBlackJack.Instance.coinHighlight);
                // Bet slots are emptied and the game reset before the end-of-round panels are
                // hidden.
                CoinsAnimations.Instance.CleanBetSlots();
                ConditionalUI.Instance.ResetGame();
                ConditionalUI.Instance.newGame.SetActive(false);
                ConditionalUI.Instance.rebetAllowed.SetActive(false);
                // After the 1.5f delay, a balance of zero or less shows the place-your-bet panel.
                // A nested 2f delay hides it again.
                Delayed.Function(() =>
                {
                    if (BlackJackStatics.real_money <= 0)
                    {
                        ConditionalUI.Instance.PlaceYourBet.SetActive(true);
                        Delayed.Function(() =>
                        {
                            ConditionalUI.Instance.PlaceYourBet.SetActive(false);
                        }, 2f);
                    }
                }, 1.5f);
                break;
            case BUTTON.Rebet_Game:
                AudioPlayer.PlaySFX("rebetdeal");
                // Rebet resets the game before restoring the default coin, which is the reverse of
                // the New_Game order.
                ConditionalUI.Instance.ResetGame();
                Debug.Log("Resetting By Default Coin");
                CoinHighlight.Instance.SetCoinprefab(CoinHighlight.Instance.startCoinPrefab);
                CoinsAnimations.Instance.currentSelectedCoinAmount = CoinsAnimations.Instance.CoinValue(CoinHighlight.Instance.startCoinPrefab.tag);
                CoinHighlight.Instance.DisableHighLightCoin();
                CoinHighlight.Instance.CoinHighlights(SFSBlackJack.Instance.coinHighlight);
                // If rebet is allowed, the flags are marked and the rebet request is sent. If not,
                // the insufficient-amount panel opens and the bet slots are cleared.
                if (BlackJackStatics.Instance.rebet)
                {
                    BlackJackStatics.Instance.rebetClicked = true;
                    CoinsAnimations.Instance.rebetCoinFalse();
                    ConditionalUI.Instance.dealClick = true;
                    SFSBlackJack.Instance.onRebet();
                }
                else
                {
                    ConditionalUI.Instance.InSufficientAmount.SetActive(true);
                    CoinsAnimations.Instance.CleanBetSlots();
                }
                // Both end-of-round panels are hidden whichever branch ran.
                ConditionalUI.Instance.newGame.SetActive(false);
                ConditionalUI.Instance.rebetAllowed.SetActive(false);

                break;

            case BUTTON.Yes_Bet:
                // This only hides the place-your-bet panel.
                ConditionalUI.Instance.PlaceYourBet.SetActive(false);
                break;
            default:
                // Any BUTTON value without a case only logs.
                Debug.Log("Going Nowhere!!!!");
                break;
        }
    }


    /// <summary>
    /// Runs once the server accepts the leave request; the data object and room arguments are not
    /// read here. It then leaves the current SmartFox room, and only when that succeeds does it
    /// show a loading process and start loading the lobby scene asynchronously.
    /// </summary>
    public void onLeaveSuccess(SFSObject dataObj, Room room)
    {
        SFS.LeaveRoom(SFS.currentRoom, () =>
       {
           Debug.Log("able to leave!!");
           Debug.Log("current room : " + SFS.currentRoom);


           ConditionalUI.Instance.loadingIndicator.AddProccess("BlackJackExit", "Exiting from Game...");
           SceneManager.LoadSceneAsync(GameStatics.LobbyScene);
       }, (string error) =>
       {
           // If leaving the room fails, the failure is only logged, and the player stays in the
           // current scene.
           Debug.Log("unable to leave!!");
       });
    }

    /// <summary>
    /// Runs when the server refuses the leave request. It shows a toast and stays on the table.
    /// </summary>
    public void onLeaveFailure(string error)
    {
        Toast.Show("Server is Stopped.Unable to Leave the room!!!");
        Debug.Log("onLeaveFailure");
    }

}
