/*
 * Drives the blackjack table's on-screen controls from game state kept in the singletons
 * CoinsAnimations, Slots, BlackJackStatics, CardAnimPositions and SFSBlackJack. Every frame,
 * Update reads the targeted bet slot, the lastGo entries and the trackPrev stack, and from them
 * shows or hides the deal, clear, clear-all and split buttons and highlights the matching slot.
 * Button handlers undo bets by refunding real_money and lowering coinsTotal, walk stacks of
 * pending hands for stand, split, insurance and even money, and create insurance chips. Slots are
 * named by the tags "betSlot1" to "betSlot3", and the code maps them to indexes 0 to 2 in every
 * per-slot array. ResetGame puts this state and the shared singletons back to a fresh round.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace BlackJack
{
    /// <summary>
    /// One instance is expected in the scene. Other scripts and this class's own methods reach it
    /// through Instance, and many methods here call Instance.X rather than X, which only matters if
    /// a second component exists.
    /// </summary>
    public class ConditionalUI : MonoBehaviour
    {
        /// <summary>
        /// Backing field for the lazy lookup below. It stays null until Instance is first read.
        /// </summary>
        private static ConditionalUI instance;
        /// <summary>
        /// Searches the scene on the first access and caches the result. If no component is found,
        /// null is returned and the search runs again on the next access. Unity's overloaded ==
        /// also treats a destroyed component as null, so a destroyed instance is looked up again
        /// rather than returned.
        /// </summary>
        public static ConditionalUI Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<ConditionalUI>();
                }
                return instance;
            }
        }


        //bool is used for button clicked for removing betslot buttons
        public bool dealClick;

        public bool ButtonPressed = false;

        /// <summary>
        /// Scene objects toggled only through SetActive. Update, showButton, disableButton,
        /// OnStandClick and the Clear handlers all write these, so a button's final state in a
        /// frame is set by whichever of them ran last.
        /// </summary>
        public GameObject dealButton, clearButton, allClearButton, standButton, hitButton, doubleButton, splitButton, newGame, rebetAllowed,insuranceSlot;

        public GameObject Coin25Button, Coin100Button, Coin200Button, Coin500Button, Coin1KButton, Coin5KButton, exit_Panel,
            InSufficientAmount,ConnectionToServerLost, InSufficientAmountSplit, CantPlay, Hit17hitPanel, Hit17hitPanelNumber, PlaceYourBet, Insurance_Prefab;

        public GameObject Totalbet, TotalWin;
        public LoadingIndicator loadingIndicator;

        /// <summary>
        /// ResetGame clears this list between rounds.
        /// </summary>
        public List<int> sortedBetSlots = new List<int>();

        //Insurance Stack
        public Stack<GameObject> insuranceStack = new Stack<GameObject>();
        /// <summary>
        /// The three-element arrays are indexed by slot, with betSlot1 at 0. The loops in
        /// ShowInsurancePopUp and DisableInsurance use a fixed count of 4, and those in
        /// ShowEvenMoneyPopUp, EnableEvenMoney and DisableEvenMoney use a fixed count of 2. Because
        /// these fields are public and serialized, the Inspector can change their lengths, and the
        /// button arrays must keep at least those lengths or the loops throw
        /// IndexOutOfRangeException.
        /// </summary>
        public GameObject[] insuranceTarget = new GameObject[3];
        public GameObject[] insurancePopUp = new GameObject[3];
        public GameObject[] evenMoneyPopUp = new GameObject[3];
        public GameObject[] evenMoney_Buttons = new GameObject[2];
        public GameObject[] insurance_Buttons = new GameObject[4];
        

        /// <summary>
        /// Set to true when OnStandClick finds no hands left on standStack, and set back to false
        /// by ResetGame.
        /// </summary>
        public bool standDone;
        /// <summary>
        /// Hands still waiting for the player, with the top entry as the current one. OnStandClick
        /// peeks at it to pick the next target, and the split handlers pop it before calling
        /// OnStandClick. InsuranceTraverse and InsuranceDone also Peek it, so it must not be empty
        /// when they run, or Stack.Peek throws InvalidOperationException.
        /// </summary>
        public Stack<GameObject> standStack = new Stack<GameObject>();

        /// <summary>
        /// Every insurance or even-money chip created by the Generate methods is appended here.
        /// </summary>
        public List<GameObject> insurancePrefabslist = new List<GameObject>();

        /// <summary>
        /// EvenMoneyTraverse finishes the even-money phase only once this stack is empty.
        /// </summary>
        public Stack<GameObject> evenMoneyStack = new Stack<GameObject>();
        

        /// <summary>
        /// Written only inside BetHighLight, as the slot being highlighted during that call.
        /// </summary>
        GameObject currentSelectedSlot;

        /// <summary>
        /// The slot whose highlight is currently on. BetHighLight restores its plain image before
        /// moving the highlight, and the insurance handlers reset or replace it directly.
        /// </summary>
        public GameObject prevSelectedSlot;

        // Track splitCards assignment data to be used for stands
        public Stack<GameObject> splitCards = new Stack<GameObject>();

        /// <summary>
        /// Turn-pointer objects whose Image sprite is switched between TurnChange.turnSprite and
        /// NonturnSprite. The split handlers and ChangeTurnPointerSplit find the active one by
        /// comparing GameObject names.
        /// </summary>
        public List<GameObject> turnChange = new List<GameObject>();

        /// <summary>
        /// Checks the balance once, at startup. Only an exact zero shows the CantPlay panel; a
        /// later drop to zero is not checked here.
        /// </summary>
        void Start()
        {
            if (UserStatics.realMoney.Value == 0)
            {
                Debug.Log(UserStatics.realMoney.Value);
                CantPlay.SetActive(true);
            }
        }

        /// <summary>
        /// Runs every frame, and the order of the blocks matters because later blocks overwrite
        /// buttons set by earlier ones. For example, with a target set and dealClick false, deal
        /// and clear are shown. Clear-all is then shown if at least two lastGo entries are set, but
        /// is hidden again in the same frame when trackPrev holds exactly one bet and no rebet was
        /// clicked.
        /// </summary>
        void Update()
        {
            // The balance text is rebuilt from BlackJackStatics.real_money every frame. Any change
            // to real_money made in this class, such as refunds in Clear and ClearAll or insurance
            // debits, therefore appears on the next frame without an explicit refresh.
            UserDetails.Instance.userBalance.text = BlackJackStatics.real_money.ToFormattedString(true);
            // Escape first hides PlaceYourBet if it is showing, then plays the click sound and
            // activates exit_Panel. A second press only re-activates the panel; it does not close
            // it.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if(Instance.PlaceYourBet.activeSelf)
                {
                    Instance.PlaceYourBet.SetActive(false);
                }
                AudioPlayer.PlaySFX("BtnClick", 0);
                exit_Panel.SetActive(true);
            }
            // Before dealing, with no slot targeted, the betting buttons are hidden and all three
            // slots return to their plain images.
            if (CoinsAnimations.Instance.target == null && !dealClick)
            {
                dealButton.SetActive(false);
                clearButton.SetActive(false);
                allClearButton.SetActive(false);
                DisableHighLightCardSlot();
            }

            // Runs even after the deal, so dropping the target always removes every slot
            // highlight, whatever dealClick is.
            if (CoinsAnimations.Instance.target == null)
                DisableHighLightCardSlot();


            // A targeted slot before the deal makes deal and clear available. Clear-all is decided
            // separately below.
            if (CoinsAnimations.Instance.target != null && !dealClick){
                dealButton.SetActive(true);
                clearButton.SetActive(true);
            }


            // The three pairwise checks amount to "at least two of the three lastGo entries are
            // non-null". For example, lastGo = {a, null, c} matches the third clause and shows
            // clear-all.
            if ((CoinsAnimations.Instance.lastGo[0] != null && CoinsAnimations.Instance.lastGo[1] != null && !dealClick) ||
                (CoinsAnimations.Instance.lastGo[1] != null && CoinsAnimations.Instance.lastGo[2] != null && !dealClick) ||
                (CoinsAnimations.Instance.lastGo[2] != null && CoinsAnimations.Instance.lastGo[0] != null && !dealClick)
              )
            {
                allClearButton.SetActive(true);
            }
                
            // Runs after the clear-all check above, so with exactly one tracked bet it wins and
            // hides clear-all in the same frame. Only Clear stays available, unless a rebet was
            // clicked.
            if (Slots.Instance.trackPrev.Count == 1 && !BlackJackStatics.Instance.rebetClicked && !dealClick)
            {
                allClearButton.SetActive(false);
            }

            // Once every bet has been undone and trackPrev is empty while Yes_Bet is set, both
            // targets are dropped and ClearAll runs. Because Clear zeroes betTotalAmount for each
            // slot it pops, ClearAll then refunds only what is still recorded, for example 0 when
            // every slot was cleared one at a time. This happens on every frame in which the
            // conditions hold.
            if (Slots.Instance.trackPrev.Count == 0 && !BlackJackStatics.Instance.rebetClicked && !dealClick && BlackJackStatics.Instance.Yes_Bet)
            {
                CoinsAnimations.Instance.target = null;
                CardAnimPositions.Instance.target = null;
                ClearAll();
            }

            //for enabling split button
            if (CoinsAnimations.Instance.target != null) { 
            
                // Highlights slot 0. The split button appears only when split[0] is set, the hand
                // has not been doubled or hit, no cards are being distributed, the player is not
                // hitting and even money is not in progress. splitSlotNumber is stored 1-based, so
                // slot 0 is stored as 1. A target whose tag matches none of the three slots leaves
                // the highlight and split button as they were.
                if (CoinsAnimations.Instance.target.tag == "betSlot1")
                {
                    HighLightCardSlot(0);
                    if ((BlackJackStatics.Instance.split[0] && !BlackJackStatics.Instance.isdouble[0] && !BlackJackStatics.Instance.ishit[0] && !CardAnimPositions.Instance.distribute && !BlackJackStatics.Instance.playerIsHitting && !BlackJackStatics.Instance.isEvenMoney)){
                        ConditionalUI.Instance.splitButton.SetActive(true);
                        BlackJackStatics.Instance.splitSlotNumber = 1;
                    }
                        
                    else if (BlackJackStatics.Instance.playerIsHitting)
                        ConditionalUI.Instance.splitButton.SetActive(false);
                    else
                        ConditionalUI.Instance.splitButton.SetActive(false);
                }

                // Same rule for slot index 1, recorded as splitSlotNumber 2. Both else branches
                // hide the split button.
                if (CoinsAnimations.Instance.target.tag == "betSlot2")
                {
                    HighLightCardSlot(1);
                    if ((BlackJackStatics.Instance.split[1] && !BlackJackStatics.Instance.isdouble[1] && !BlackJackStatics.Instance.ishit[1] && !CardAnimPositions.Instance.distribute && !BlackJackStatics.Instance.playerIsHitting && !BlackJackStatics.Instance.isEvenMoney))
                    {
                        ConditionalUI.Instance.splitButton.SetActive(true);
                        BlackJackStatics.Instance.splitSlotNumber = 2;
                    }
                         
                    else if (BlackJackStatics.Instance.playerIsHitting)
                        ConditionalUI.Instance.splitButton.SetActive(false);
                    else
                        ConditionalUI.Instance.splitButton.SetActive(false);
                }
                

                // Same rule for slot index 2, recorded as splitSlotNumber 3.
                if (CoinsAnimations.Instance.target.tag == "betSlot3"){
                    HighLightCardSlot(2);
                    if ((BlackJackStatics.Instance.split[2] && !BlackJackStatics.Instance.isdouble[2] && !BlackJackStatics.Instance.ishit[2] && !CardAnimPositions.Instance.distribute && !CardAnimPositions.Instance.distribute && !BlackJackStatics.Instance.playerIsHitting && !BlackJackStatics.Instance.isEvenMoney))
                    {
                        ConditionalUI.Instance.splitButton.SetActive(true);
                        BlackJackStatics.Instance.splitSlotNumber = 3;
                    }
                        
                    else if (BlackJackStatics.Instance.playerIsHitting)
                        ConditionalUI.Instance.splitButton.SetActive(false);
                    else
                        ConditionalUI.Instance.splitButton.SetActive(false);
                }
            }
        }
     
        /// <summary>
        /// Only turns buttons on; disableButton only turns them off. Calling showButton and then
        /// disableButton, as the handlers below do, makes hit, stand and double each match its flag
        /// exactly. The split button is not touched by either method, even though isSplit is logged
        /// here.
        /// </summary>
        public void showButton()
        {
            Debug.Log("InShowButton isHitAllowed : " +BlackJackStatics.Instance.isHitAllowed);
            Debug.Log("InShowButton isStandAllowed : " +BlackJackStatics.Instance.isStand);
            Debug.Log("InShowButton isSplitAllowed : " +BlackJackStatics.Instance.isSplit);
            Debug.Log("InShowButton isDoubleAllowed : " +BlackJackStatics.Instance.isDouble);

            if (BlackJackStatics.Instance.isHitAllowed)
                 hitButton.SetActive(true);
            if (BlackJackStatics.Instance.isStand)
                 standButton.SetActive(true);
            if (BlackJackStatics.Instance.isDouble)
                 doubleButton.SetActive(true);
        }

        /// <summary>
        /// Hides each of hit, stand and double whose permission flag is false, and leaves the
        /// others untouched.
        /// </summary>
        public void disableButton()
        {
            if (!BlackJackStatics.Instance.isHitAllowed)
                hitButton.SetActive(false);
            if (!BlackJackStatics.Instance.isStand)
                 standButton.SetActive(false);
            if (!BlackJackStatics.Instance.isDouble)
                 doubleButton.SetActive(false);
        }
        
        /// <summary>
        /// Undoes the most recent bet. trackPrev holds slots in the order they were bet on. The top
        /// entry is popped, and that slot's whole total is refunded, not just its last chip. For
        /// example, with 100 on slot 1 then 200 on slot 2, one Clear refunds 200, lowers coinsTotal
        /// from 300 to 100 and retargets slot 1.
        /// </summary>
        public void Clear()
        {
            // Preconditions: a slot must be targeted, because this log reads target.tag, and
            // trackPrev must not be empty, because Stack.Peek throws InvalidOperationException on
            // an empty stack.
            Debug.Log("CoinsAnimations.Instance.target.tag : " +CoinsAnimations.Instance.target.tag);
            GameObject target1 = Slots.Instance.trackPrev.Peek();
            // If the top entry is null, nothing is popped or refunded.
            if (target1 != null)
            {
                
                Slots.Instance.trackPrev.Pop();
                if (target1.tag == "betSlot1")
                {
                    // Unity's Destroy takes effect at the end of the frame, so destroying while
                    // iterating coinStack does not change the stack. The Clear call after the loop
                    // then empties it, so no destroyed references remain.
                    foreach (GameObject i in CoinsAnimations.Instance.betSlots[0].coinStack)
                    {
                        Destroy(i);
                    }

                    CoinsAnimations.Instance.betSlots[0].coinStack.Clear();
                    // The refund and the coinsTotal decrease both read betTotalAmount, so they
                    // must come before it is zeroed on the following line.
                    BlackJackStatics.real_money += CoinsAnimations.Instance.betTotalAmount[0];
                    CoinsAnimations.Instance.coinsTotal -= CoinsAnimations.Instance.betTotalAmount[0];
                    CoinsAnimations.Instance.betTotalAmount[0] = 0;
                    CoinsAnimations.Instance.resetSlot(0);
                }
                else if (target1.tag == "betSlot2")
                {
                    foreach (GameObject i in CoinsAnimations.Instance.betSlots[1].coinStack)
                    {
                        Destroy(i);
                    }
                    CoinsAnimations.Instance.betSlots[1].coinStack.Clear();
                    BlackJackStatics.real_money += CoinsAnimations.Instance.betTotalAmount[1];
                    CoinsAnimations.Instance.coinsTotal -= CoinsAnimations.Instance.betTotalAmount[1];
                    CoinsAnimations.Instance.betTotalAmount[1] = 0;
                    CoinsAnimations.Instance.resetSlot(1);
                }
                else if (target1.tag == "betSlot3")
                {
                    foreach (GameObject i in CoinsAnimations.Instance.betSlots[2].coinStack)
                    {
                        Destroy(i);
                    }
                    CoinsAnimations.Instance.betSlots[2].coinStack.Clear();
                    BlackJackStatics.real_money += CoinsAnimations.Instance.betTotalAmount[2];
                    CoinsAnimations.Instance.coinsTotal -= CoinsAnimations.Instance.betTotalAmount[2];
                    CoinsAnimations.Instance.betTotalAmount[2] = 0;
                    CoinsAnimations.Instance.resetSlot(2);
                }

                // The next most recent bet becomes the target, so Update keeps deal and clear
                // shown and highlights it. When the last entry was popped, target is left on the
                // cleared slot, and Update's trackPrev.Count == 0 check is what then drops it and
                // runs ClearAll, if Yes_Bet is set.
                if (Slots.Instance.trackPrev.Count > 0)
                {
                    GameObject setTarget = Slots.Instance.trackPrev.Peek();
                    //clear button logic
                    CoinsAnimations.Instance.target = setTarget;
                }
            }
            Debug.Log("Slots.Instance.trackPrev.Count : " +Slots.Instance.trackPrev.Count);
        }

        /// <summary>
        /// Removes every chip and restores the slot images like ClearAll does. It does not refund
        /// betTotalAmount to real_money, does not call resetSlot or SlotsClear, and simply zeroes
        /// the totals. Use ClearAll when the bets should go back to the balance.
        /// </summary>
        public void ClearAllReset()
        {
            foreach (GameObject i in CoinsAnimations.Instance.betSlots[0].coinStack)
            {
                Destroy(i);
            }
            CoinsAnimations.Instance.betSlots[0].coinStack.Clear();

            foreach (GameObject i in CoinsAnimations.Instance.betSlots[1].coinStack)
            {
                Destroy(i);
            }
            CoinsAnimations.Instance.betSlots[1].coinStack.Clear();

            foreach (GameObject i in CoinsAnimations.Instance.betSlots[2].coinStack)
            {
                Destroy(i);
            }
            CoinsAnimations.Instance.betSlots[2].coinStack.Clear();

            Slots.Instance.BetSlot[0].GetComponent<Image>().enabled = true;
            Slots.Instance.highLightBetButton[0].GetComponent<Image>().enabled = false;

            Slots.Instance.BetSlot[1].GetComponent<Image>().enabled = true;
            Slots.Instance.highLightBetButton[1].GetComponent<Image>().enabled = false;

            Slots.Instance.BetSlot[2].GetComponent<Image>().enabled = true;
            Slots.Instance.highLightBetButton[2].GetComponent<Image>().enabled = false;
            // Only the turn-pointer history is cleared here; trackPrev is left as it is.
            Slots.Instance.trackTurnPointer.Clear();
            CoinsAnimations.Instance.target = null;
            CardAnimPositions.Instance.target = null;
            CoinsAnimations.Instance.coinsTotal = 0;
            CoinsAnimations.Instance.betTotalAmount[0] = 0;
            CoinsAnimations.Instance.betTotalAmount[1] = 0;
            CoinsAnimations.Instance.betTotalAmount[2] = 0;
        }

            /// <summary>
            /// Removes every chip from all three slots, restores the plain slot images and refunds
            /// all three slot totals to the balance. For example, bets of 25, 0 and 500 add 525 to
            /// real_money before the totals are zeroed.
            /// </summary>
            public void ClearAll()
            {
            foreach (GameObject i in CoinsAnimations.Instance.betSlots[0].coinStack)
            {
                Destroy(i);
            }
            CoinsAnimations.Instance.betSlots[0].coinStack.Clear();

            foreach (GameObject i in CoinsAnimations.Instance.betSlots[1].coinStack)
            {
                Destroy(i);
            }
            CoinsAnimations.Instance.betSlots[1].coinStack.Clear();

            foreach (GameObject i in CoinsAnimations.Instance.betSlots[2].coinStack)
            {
                Destroy(i);
            }
            CoinsAnimations.Instance.betSlots[2].coinStack.Clear();

          

           

            Slots.Instance.BetSlot[0].GetComponent<Image>().enabled = true;        
            Slots.Instance.highLightBetButton[0].GetComponent<Image>().enabled = false;
          
            Slots.Instance.BetSlot[1].GetComponent<Image>().enabled = true;
            Slots.Instance.highLightBetButton[1].GetComponent<Image>().enabled = false;
            
            Slots.Instance.BetSlot[2].GetComponent<Image>().enabled = true;
            Slots.Instance.highLightBetButton[2].GetComponent<Image>().enabled = false;
          
            // The turn pointers and slot bookkeeping are cleared and both targets dropped before
            // the money is moved, so Update sees no targeted slot on the next frame.
            Slots.Instance.trackTurnPointer.Clear();
            Slots.Instance.SlotsClear();
            CoinsAnimations.Instance.target = null;
            CardAnimPositions.Instance.target = null;
            // The refunds must read betTotalAmount before it is zeroed below; reversing the order
            // would refund 0.
            BlackJackStatics.real_money += CoinsAnimations.Instance.betTotalAmount[0];
            BlackJackStatics.real_money += CoinsAnimations.Instance.betTotalAmount[1];
            BlackJackStatics.real_money += CoinsAnimations.Instance.betTotalAmount[2];


            // resetSlot is called for each index, which the refund-free ClearAllReset does not do.
            CoinsAnimations.Instance.resetSlot(0);
            CoinsAnimations.Instance.resetSlot(1);
            CoinsAnimations.Instance.resetSlot(2);
            CoinsAnimations.Instance.coinsTotal = 0;
            CoinsAnimations.Instance.betTotalAmount[0] = 0;
            CoinsAnimations.Instance.betTotalAmount[1] = 0;
            CoinsAnimations.Instance.betTotalAmount[2] = 0;
        }

        /// <summary>
        /// Shows stand, hit and double without checking the BlackJackStatics permission flags,
        /// unlike showButton.
        /// </summary>
        public void onDealClick()
        {
            //show two buttons
            standButton.SetActive(true);
            hitButton.SetActive(true);
            doubleButton.SetActive(true);
        }

        /// <summary>
        /// Hides the betting buttons and turns off the coin highlight. Update re-shows deal and
        /// clear on the next frame whenever a slot is targeted and dealClick is false, so dealClick
        /// must be true for them to stay hidden.
        /// </summary>
        public void DisableButtonsOnClick()
        {
            //disable the buttons after 
            dealButton.SetActive(false);
            clearButton.SetActive(false);
            allClearButton.SetActive(false);
            DisableCoinsAfterDeal();
        }

        /// <summary>
        /// Passes the call on to CoinHighlight so the coin choices stop looking selectable after
        /// the deal.
        /// </summary>
        void DisableCoinsAfterDeal()
        {
            CoinHighlight.Instance.DisableHighLightCoin();
        }

        /// <summary>
        /// Only passes the hit request on to CardAnimPositions; the button flags are not changed
        /// here.
        /// </summary>
        public void OnHitClick()
        {
            CardAnimPositions.Instance.OnHit();
        }

        /// <summary>
        /// Moves to the next hand waiting to stand. This method only peeks at standStack; callers
        /// pop the finished hand first. With the stack empty, the player's turn ends: every action
        /// and betting button is hidden, targets and highlight are cleared, standDone is set and
        /// all permission flags go false.
        /// </summary>
        public void OnStandClick()
        {
            Debug.Log("ConditionalUI.Instance.standStack.Count : " + Instance.standStack.Count);
            if (ConditionalUI.Instance.standStack.Count <= 0)
            {
           
                Debug.Log("inside");
                standButton.SetActive(false);
                hitButton.SetActive(false);
                doubleButton.SetActive(false);
                dealButton.SetActive(false);
                clearButton.SetActive(false);
                allClearButton.SetActive(false);

                CoinsAnimations.Instance.target = null;
                CardAnimPositions.Instance.target = null;

                standDone = true;
                // A null argument makes BetHighLight restore prevSelectedSlot's plain image and
                // forget the selection.
                BetHighLight(null);

                BlackJackStatics.Instance.isHitAllowed = false;
                BlackJackStatics.Instance.isStand = false;
                BlackJackStatics.Instance.isDouble = false;
                
                // With every flag now false, this pair leaves hit, stand and double hidden, in
                // line with the explicit hides above.
                Instance.showButton();
                Instance.disableButton();
                return;
            }
            // Always true at this point, because the empty case has already returned.
            if (ConditionalUI.Instance.standStack.Count > 0)
            {
                // Peek, not Pop: the hand stays on the stack until a split handler pops it.
                CoinsAnimations.Instance.target = Instance.standStack.Peek();
            }
            // The bet slot's tag picks the card slot with the same index. For any other tag,
            // CardAnimPositions.target keeps its earlier value, and the log below reads its tag.
            if (CoinsAnimations.Instance.target.tag == "betSlot1")
            {
              
                CardAnimPositions.Instance.target = Slots.Instance.CardSlot[0];
                
            }
            else if (CoinsAnimations.Instance.target.tag == "betSlot2")
            {
               
                CardAnimPositions.Instance.target = Slots.Instance.CardSlot[1];
            }

            else if (CoinsAnimations.Instance.target.tag == "betSlot3")
            {
               
                CardAnimPositions.Instance.target = Slots.Instance.CardSlot[2];
            }
            Debug.Log("on stand change : " + CoinsAnimations.Instance.target.tag);
            
            // BetHighLight sets CoinsAnimations.target again and moves the visible highlight from
            // prevSelectedSlot to this hand.
            Instance.BetHighLight(Instance.standStack.Peek());
            Debug.Log("OnStandClick() ------");
            Debug.Log("CoinsAnimations.Instance.target.tag : " + CoinsAnimations.Instance.target.tag);
            Debug.Log("CardAnimPositions.Instance.target.tag : " + CardAnimPositions.Instance.target.tag);
            Debug.Log("-------------------- ------");
        }

        /// <summary>
        /// Advances through split hands without sending a stand through SFSBlackJack, unlike
        /// OnStandClickSplit. It pops the next split card and moves the turn pointer to it, then
        /// pops the next split index. When no split indexes are left, it leaves splitting and,
        /// once, moves to the next hand on standStack. If splitStand21FirstSlot is set, it goes on
        /// into OnStandClickSplit for one more stand.
        /// </summary>
        public void OnStandClickSplit1()
        {
            Debug.Log("BlackJackStatics.Instance.splitStand21FirstSlot : "+ BlackJackStatics.Instance.splitStand21FirstSlot);
           
            //change character sprite on stand
            if (Instance.splitCards.Count > 0)
            {
                // The popped card becomes CardAnimPositions' target, so the next hit goes to this
                // split hand.
                GameObject target = Instance.splitCards.Peek();
                CardAnimPositions.Instance.target = target;
                Instance.splitCards.Pop();

                // The card needs a parent with at least two children; GetChild(1) throws when the
                // parent has fewer.
                GameObject myParent = target.gameObject.transform.parent.gameObject;

                // Both renames happen before child 1's name is read, so if the card is itself
                // child 1, the comparison below uses its new name.
                target.name = "I have been created";
                myParent.name = "Maybein hit";

                string targetName = myParent.gameObject.transform.GetChild(1).gameObject.name;
                Debug.Log("BlackJackStatics.Instance.splitIndex : "+ BlackJackStatics.Instance.splitIndex);
                // string.Compare with two arguments is culture-sensitive and case-sensitive. Every
                // turnChange entry named like child 1 gets the turn sprite and all others the
                // non-turn sprite, so no match leaves all pointers off.
                for (int i = 0; i < Instance.turnChange.Count; i++)
                {
                    if(string.Compare(Instance.turnChange[i].gameObject.name, targetName) == 0)
                    {
                        Instance.turnChange[i].GetComponent<Image>().sprite = TurnChange.Instance.turnSprite;
                    }
                    else
                    {
                        Instance.turnChange[i].GetComponent<Image>().sprite = TurnChange.Instance.NonturnSprite;
                    }
                }
                // Logging only; it has no effect on state.
                for (int i = 0; i < Instance.turnChange.Count; i++)
                {
                    Debug.Log("ConditionalUI.Instance.turnChange[i].name : " + Instance.turnChange[i].name);
                }
                Debug.Log("compared : " + targetName);
            }

            // gets the current split card

            if(BlackJackStatics.Instance.splitIndexes.Count > 0)
            {
                // The next split hand's index becomes current. Hit and stand are allowed and
                // double is not, and the show/disable pair makes the buttons match.
                BlackJackStatics.Instance.splitIndex = BlackJackStatics.Instance.splitIndexes.Peek();
                BlackJackStatics.Instance.splitIndexes.Pop();
                BlackJackStatics.Instance.isHitAllowed = true;
                BlackJackStatics.Instance.isStand = true;
                BlackJackStatics.Instance.isDouble = false;
                Instance.showButton();
                Instance.disableButton();
            }
            else if (BlackJackStatics.Instance.splitIndexes.Count <= 0)
            {
                // No split hands are left, so every pointer is turned off and isSplitting cleared,
                // which ends the split phase.
                DisableTurnPointerSplit();
                BlackJackStatics.Instance.isSplitting = false;
                // The once flag limits the move to the next hand to a single pass. This method
                // clears it, and nothing in this class sets it back to true.
                if(BlackJackStatics.Instance.once)
                {                    
                    if (Instance.standStack.Count > 0)
                    {

                        // The finished hand is popped first so that OnStandClick's Peek selects
                        // the next one. If this pop empties the stack, OnStandClick runs its
                        // end-of-turn branch, and the flags set on the following lines then
                        // override the false values it wrote.
                        Instance.standStack.Pop();

                        Instance.OnStandClick();
                        BlackJackStatics.Instance.isHitAllowed = true;
                        BlackJackStatics.Instance.isStand = true;
                        BlackJackStatics.Instance.isDouble = true;
                        Instance.showButton();
                        Instance.disableButton();
                        for (int i = 0; i < Instance.turnChange.Count; i++)
                        {
                            Instance.turnChange[i].GetComponent<Image>().sprite = TurnChange.Instance.NonturnSprite;
                        }
                        // All pointers are reset to the non-turn sprite before TurnChange picks
                        // the next one.
                        TurnChange.Instance.changeTurnPointer();
                    }
                    BlackJackStatics.Instance.once = false;
                }
            }
          
            // When this flag is set, a second stand is carried out right away through
            // OnStandClickSplit. If the target then sits on betSlot3, every action flag is cleared
            // and the buttons hidden.
            if (BlackJackStatics.Instance.splitStand21FirstSlot)
            {
                Instance.OnStandClickSplit();
                BlackJackStatics.Instance.splitStand21FirstSlot = false;
                if (CoinsAnimations.Instance.target != null)
                {
                    if (CoinsAnimations.Instance.target.tag == "betSlot3")
                    {
                        BlackJackStatics.Instance.isHitAllowed = false;
                        BlackJackStatics.Instance.isDouble = false;
                        BlackJackStatics.Instance.isSplit = false;
                        BlackJackStatics.Instance.isStand = false;
                        disableButton();
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as OnStandClickSplit1, but it also reports the stand through SFSBlackJack and
        /// has no splitStand21FirstSlot follow-up. The current split card is popped and given the
        /// turn pointer, the stand is sent, and then the next split index or the next hand on
        /// standStack becomes current.
        /// </summary>
        public void OnStandClickSplit()
        {
            //change character sprite on stand
            if (Instance.splitCards.Count > 0)
            {
                GameObject target = Instance.splitCards.Peek();
                CardAnimPositions.Instance.target = target;
                // The rename happens before child 1's name is read, as in OnStandClickSplit1.
                target.name = "formality";
                Instance.splitCards.Pop();
                GameObject myParent = target.gameObject.transform.parent.gameObject;

                myParent.name = "12123";

                string targetName = myParent.gameObject.transform.GetChild(1).gameObject.name;
                Debug.Log("BlackJackStatics.Instance.splitIndex : " + BlackJackStatics.Instance.splitIndex);
                for (int i = 0; i < Instance.turnChange.Count; i++)
                {
                    if (string.Compare(Instance.turnChange[i].gameObject.name, targetName) == 0)
                    {
                        Instance.turnChange[i].GetComponent<Image>().sprite = TurnChange.Instance.turnSprite;
                    }
                    else
                    {
                        Instance.turnChange[i].GetComponent<Image>().sprite = TurnChange.Instance.NonturnSprite;
                    }
                }
                for (int i = 0; i < Instance.turnChange.Count; i++)
                {
                    Debug.Log("ConditionalUI.Instance.turnChange[i].name : " + Instance.turnChange[i].name);
                }
                Debug.Log("compared : " + targetName);
            }

            // The stand is sent after the split card has been popped and the pointer moved, but
            // before splitIndex moves on to the next hand.
            SFSBlackJack.Instance.onStand();

            // Same hand-advance logic as OnStandClickSplit1: the next split index allows hit and
            // stand only, and an empty index stack hands over to standStack once.
            if (BlackJackStatics.Instance.splitIndexes.Count > 0)
            {
                BlackJackStatics.Instance.splitIndex = BlackJackStatics.Instance.splitIndexes.Peek();
                BlackJackStatics.Instance.splitIndexes.Pop();
                BlackJackStatics.Instance.isHitAllowed = true;
                BlackJackStatics.Instance.isStand = true;
                BlackJackStatics.Instance.isDouble = false;
                Instance.showButton();
                Instance.disableButton();
            }
            else if (BlackJackStatics.Instance.splitIndexes.Count <= 0)
            {
                DisableTurnPointerSplit();
                BlackJackStatics.Instance.isSplitting = false;
                if (BlackJackStatics.Instance.once)
                {
                    if (Instance.standStack.Count > 0)
                    {

                        // Popping before OnStandClick lets its Peek pick the following hand.
                        Instance.standStack.Pop();

                        Instance.OnStandClick();
                        BlackJackStatics.Instance.isHitAllowed = true;
                        BlackJackStatics.Instance.isStand = true;
                        BlackJackStatics.Instance.isDouble = true;
                        Instance.showButton();
                        Instance.disableButton();
                        for (int i = 0; i < Instance.turnChange.Count; i++)
                        {
                            Instance.turnChange[i].GetComponent<Image>().sprite = TurnChange.Instance.NonturnSprite;
                        }
                        TurnChange.Instance.changeTurnPointer();
                    }
                    BlackJackStatics.Instance.once = false;
                }
            }
        }
     
        // lets change the turn pointer of current split hand
        public void ChangeTurnPointerSplit(string name)
        {
            // Entries whose name equals the argument get the turn sprite and all others the
            // non-turn sprite; an unmatched name turns every pointer off.
            for (int i = 0; i < Instance.turnChange.Count; i++)
            {
                if (string.Compare(Instance.turnChange[i].gameObject.name, name) == 0)
                {
                    Instance.turnChange[i].GetComponent<Image>().sprite = TurnChange.Instance.turnSprite;
                }
                else
                {
                    Instance.turnChange[i].GetComponent<Image>().sprite = TurnChange.Instance.NonturnSprite;
                }
            }
        }

        /// <summary>
        /// Sets every turn pointer to the non-turn sprite.
        /// </summary>
        public void DisableTurnPointerSplit()
        {
            Debug.Log("ConditionalUI.Instance.turnChange.Count : " +Instance.turnChange.Count);
            for (int i = 0; i < Instance.turnChange.Count; i++)
            {
                 Instance.turnChange[i].GetComponent<Image>().sprite = TurnChange.Instance.NonturnSprite;
            }
        }

        /// <summary>
        /// Acts only once every slot has been asked about insurance. It calls the insurance
        /// handler, clears isInsurance, hides insuranceSlot, selects the top of standStack without
        /// popping it and closes the insurance pop-ups. standStack must not be empty here, or Peek
        /// throws InvalidOperationException.
        /// </summary>
        public void InsuranceTraverse()
        {
            // insurance logic
            if (Instance.insuranceStack.Count <= 0)
            {
                // on insurance logic
                SFSBlackJack.Instance.InsuranceHandler();
                SFSBlackJack.Instance.isInsurance = false;
                // prevSelectedSlot is cleared before BetHighLight runs, so that call does not
                // restore any earlier slot's plain image.
                prevSelectedSlot = null;
                Instance.insuranceSlot.SetActive(SFSBlackJack.Instance.isInsurance);
                GameObject target = Instance.standStack.Peek();
                Instance.BetHighLight(target);
                CoinsAnimations.Instance.target = target;
                Instance.BetHighLight(target);
                prevSelectedSlot = target;
                Instance.DisableInsurance();
            }
            // Reads target.tag even when the stack is not empty, so a slot must already be
            // targeted before this method is called.
            Debug.Log("on stand change : " + CoinsAnimations.Instance.target.tag);
        }

        /// <summary>
        /// When the even-money stack is empty, the handler runs and isEvenMoney is cleared, which
        /// the split-button rule in Update checks. The pop-ups are hidden and the action buttons
        /// synced to their flags. If insurance is also pending, the first insurance slot is then
        /// opened.
        /// </summary>
        public void EvenMoneyTraverse()
        {
            if (Instance.evenMoneyStack.Count <= 0)
            {
                SFSBlackJack.Instance.EvenMoneyHandler();
                prevSelectedSlot = null;
                BlackJackStatics.Instance.isEvenMoney = false;


                Instance.DisableEvenMoney();

                // show buttons.
                Instance.showButton();
                Instance.disableButton();

                // does insurance was there?? or need to be popped up.
                if(SFSBlackJack.Instance.isInsurance)
                {
                    Instance.ShowInsurancePopUp();
                    CoinsAnimations.Instance.target = Instance.insuranceStack.Peek();
                    Instance.NextInsuranceSlot(CoinsAnimations.Instance.target);
                    Instance.prevSelectedSlot = Instance.insuranceStack.Peek();
                    Instance.insuranceStack.Pop();
                }
            }
            // Like InsuranceTraverse, this log requires a targeted slot.
            Debug.Log("on stand change : " + CoinsAnimations.Instance.target.tag);
        }
        /// <summary>
        /// Ends insurance without waiting for the stack to empty. Remaining insurance slots are
        /// discarded, and both targets are dropped before the top of standStack becomes the
        /// selected hand. standStack must not be empty here.
        /// </summary>
        public void InsuranceDone()
        {
            // on insurance logic
            SFSBlackJack.Instance.InsuranceHandler();
            SFSBlackJack.Instance.isInsurance = false;

            //clear from stack
            insuranceStack.Clear();

            insuranceSlot.SetActive(SFSBlackJack.Instance.isInsurance);

            CoinsAnimations.Instance.target = null;
            CardAnimPositions.Instance.target = null;
            GameObject target = Instance.standStack.Peek();
            Instance.BetHighLight(target);
            CoinsAnimations.Instance.target = target;
            Instance.BetHighLight(target);
            prevSelectedSlot = target;
            Instance.DisableInsurance();
        }

        /// <summary>
        /// Turns the targeted slot's tag into a 1-based slot number, for example betSlot2 to 2, and
        /// returns -1 for any other tag. It throws if no slot is targeted.
        /// </summary>
        public int CurrentInsuranceSlot()
        {
            if (CoinsAnimations.Instance.target.tag == "betSlot1")
                return 1;
            else if (CoinsAnimations.Instance.target.tag == "betSlot2")
                return 2;
            else if (CoinsAnimations.Instance.target.tag == "betSlot3")
                return 3;
            return -1;
        }

        /// <summary>
        /// Shows only the matching slot's insurance pop-up and hides the other two. A tag outside
        /// the three slots leaves all pop-ups unchanged.
        /// </summary>
        public void NextInsuranceSlot(GameObject target)
        {
            if (target.tag == "betSlot1")
            {
                insurancePopUp[0].SetActive(true);
                insurancePopUp[1].SetActive(false);
                insurancePopUp[2].SetActive(false);
            }
            else if (target.tag == "betSlot2")
            {
                insurancePopUp[1].SetActive(true);
                insurancePopUp[0].SetActive(false);
                insurancePopUp[2].SetActive(false);
            }
            else if (target.tag == "betSlot3")
            {
                insurancePopUp[2].SetActive(true);
                insurancePopUp[0].SetActive(false);
                insurancePopUp[1].SetActive(false);
            }
        }

        /// <summary>
        /// Same one-of-three choice for the even-money pop-ups, indexed by slot.
        /// </summary>
        public void NextEvenMoneySlot(GameObject target)
        {
            Debug.Log("target in EvenMoney : " + target.tag);
            if (target.tag == "betSlot1")
            {
                evenMoneyPopUp[0].SetActive(true);
                evenMoneyPopUp[1].SetActive(false);
                evenMoneyPopUp[2].SetActive(false);
            }
            else if (target.tag == "betSlot2")
            {
                evenMoneyPopUp[1].SetActive(true);
                evenMoneyPopUp[0].SetActive(false);
                evenMoneyPopUp[2].SetActive(false);
            }
            else if (target.tag == "betSlot3")
            {
                evenMoneyPopUp[2].SetActive(true);
                evenMoneyPopUp[0].SetActive(false);
                evenMoneyPopUp[1].SetActive(false);
            }
        }

        /// <summary>
        /// Moves the selection highlight. A null argument only restores the previous slot's plain
        /// image and clears both selections. Otherwise the slot becomes CoinsAnimations' target,
        /// its plain image is hidden and its highlight button shown, and the previous slot is then
        /// restored.
        /// </summary>
        public void BetHighLight(GameObject betSlot)
        {
            if (betSlot == null)
            {
                if (prevSelectedSlot != null)
                {
                    prevSelectedSlot.GetComponent<Image>().enabled = true;
                    if (prevSelectedSlot.tag == "betSlot1")
                    {
                        Slots.Instance.highLightBetButton[0].GetComponent<Image>().enabled = false;
                    }
                    else if (prevSelectedSlot.tag == "betSlot2")
                    {
                        Slots.Instance.highLightBetButton[1].GetComponent<Image>().enabled = false;
                    }
                    else if (prevSelectedSlot.tag == "betSlot3")
                    {
                        Slots.Instance.highLightBetButton[2].GetComponent<Image>().enabled = false;
                    }
                }
                prevSelectedSlot = null;
                currentSelectedSlot = null;
                return;
            }
             
            currentSelectedSlot = betSlot;
            // Setting the target here means Update also highlights the matching card slot and
            // re-checks the split button from the next frame on.
            CoinsAnimations.Instance.target = currentSelectedSlot;
            currentSelectedSlot.GetComponent<Image>().enabled = false;
            if (currentSelectedSlot.tag == "betSlot1")
            {
                Slots.Instance.highLightBetButton[0].GetComponent<Image>().enabled = true;
            }
            else if (currentSelectedSlot.tag == "betSlot2")
            {
                Slots.Instance.highLightBetButton[1].GetComponent<Image>().enabled = true;
            }
            else if (currentSelectedSlot.tag == "betSlot3")
            {
                Slots.Instance.highLightBetButton[2].GetComponent<Image>().enabled = true;
            }

            // The previous slot is restored after the new one is lit, and then the new slot is
            // remembered as previous for the next call.
            if (prevSelectedSlot != null)
            {
                prevSelectedSlot.GetComponent<Image>().enabled = true;
                if (prevSelectedSlot.tag == "betSlot1")
                {
                    Slots.Instance.highLightBetButton[0].GetComponent<Image>().enabled = false;
                }
                else if (prevSelectedSlot.tag == "betSlot2")
                {
                    Slots.Instance.highLightBetButton[1].GetComponent<Image>().enabled = false;
                }
                else if (prevSelectedSlot.tag == "betSlot3")
                {
                    Slots.Instance.highLightBetButton[2].GetComponent<Image>().enabled = false;
                }
            }
            prevSelectedSlot = currentSelectedSlot;
        }

        /// <summary>
        /// For each slot whose insuranceAmt is positive, creates a chip under that slot's
        /// insuranceTarget showing the amount, debits real_money and adds the amount to coinsTotal.
        /// For example, insuranceAmt {50, 0, 100} creates two chips, lowers real_money by 150 and
        /// raises coinsTotal by 150.
        /// </summary>
        public void GenerateInsuranceOnAllSlots()
        {
            if(BlackJackStatics.Instance.insuranceAmt[0] > 0)
            {
                Vector3 t = insuranceTarget[0].transform.position;
                // Create additional bet and show for winner
                GameObject instance = Instantiate(Insurance_Prefab, t, Quaternion.identity);
                // With worldPositionStays false, the instance keeps its transform values as local
                // values under the target. The anchors are then copied from the target's
                // RectTransform.
                instance.transform.SetParent(insuranceTarget[0].transform, false);

                instance.GetComponent<RectTransform>().anchorMin = insuranceTarget[0].GetComponent<RectTransform>().anchorMin;
                instance.GetComponent<RectTransform>().anchorMax = insuranceTarget[0].GetComponent<RectTransform>().anchorMax;

                // Both the start and end positions passed are the target's position t.
                CardAnimPositions.Instance.CoinAnimations(instance,
                   t,
                   t,
                   new Vector3(1F, 1F, 1F),
                   new Vector3(1F, 1F, 1F),
                   new Vector3(0F, 0F, 0F),
                   new Vector3(0F, 0F, 0F),
                   0F);

                instance.GetComponentInChildren<Text>().text = BlackJackStatics.Instance.insuranceAmt[0].ToString();
                // Money moves at the moment the chip is created; nothing in this method refunds
                // it.
                BlackJackStatics.real_money -=  BlackJackStatics.Instance.insuranceAmt[0];
                CoinsAnimations.Instance.coinsTotal += BlackJackStatics.Instance.insuranceAmt[0];
                insurancePrefabslist.Add(instance);
            }
            // Same steps for slot index 1.
            if (BlackJackStatics.Instance.insuranceAmt[1] > 0)
            {
                Vector3 t = insuranceTarget[1].transform.position;
                // Create additional bet and show for winner
                GameObject instance = Instantiate(Insurance_Prefab, t, Quaternion.identity);
                instance.transform.SetParent(insuranceTarget[1].transform, false);

                instance.GetComponent<RectTransform>().anchorMin = insuranceTarget[1].GetComponent<RectTransform>().anchorMin;
                instance.GetComponent<RectTransform>().anchorMax = insuranceTarget[1].GetComponent<RectTransform>().anchorMax;

                CardAnimPositions.Instance.CoinAnimations(instance,
                        t,
                        t,
                        new Vector3(1F, 1F, 1F),
                        new Vector3(1F, 1F, 1F),
                        new Vector3(0F, 0F, 0F),
                        new Vector3(0F, 0F, 0F),
                        0F);

                instance.GetComponentInChildren<Text>().text = BlackJackStatics.Instance.insuranceAmt[1].ToString();
                BlackJackStatics.real_money -= BlackJackStatics.Instance.insuranceAmt[1];
                CoinsAnimations.Instance.coinsTotal += BlackJackStatics.Instance.insuranceAmt[1];
                insurancePrefabslist.Add(instance);
            }
            // Same steps for slot index 2.
            if (BlackJackStatics.Instance.insuranceAmt[2] > 0)
            {
                Vector3 t = insuranceTarget[2].transform.position;
                // Create additional bet and show for winner
                GameObject instance = Instantiate(Insurance_Prefab, t, Quaternion.identity);
                instance.transform.SetParent(insuranceTarget[2].transform, false);

                instance.GetComponent<RectTransform>().anchorMin = insuranceTarget[2].GetComponent<RectTransform>().anchorMin;
                instance.GetComponent<RectTransform>().anchorMax = insuranceTarget[2].GetComponent<RectTransform>().anchorMax;

                CardAnimPositions.Instance.CoinAnimations(instance,
                        t,
                        t,
                        new Vector3(1F, 1F, 1F),
                        new Vector3(1F, 1F, 1F),
                        new Vector3(0F, 0F, 0F),
                        new Vector3(0F, 0F, 0F),
                        0F);

                instance.GetComponentInChildren<Text>().text = BlackJackStatics.Instance.insuranceAmt[2].ToString();
                BlackJackStatics.real_money -= BlackJackStatics.Instance.insuranceAmt[2];
                CoinsAnimations.Instance.coinsTotal += BlackJackStatics.Instance.insuranceAmt[2];
                insurancePrefabslist.Add(instance);
            }
        }

        /// <summary>
        /// Creates one chip, only for the slot whose 1-based number is insuranceSlotNumber. The
        /// check reads EvenAmt, but the amount shown and debited comes from insuranceBets. For
        /// example, insuranceSlotNumber 2 with EvenAmt[1] = 10 and insuranceBets[1] = 50 creates a
        /// chip labelled 50 and debits 50.
        /// </summary>
        public void GenerateEvenMoneyOnSingleSlot()
        {
            if (BlackJackStatics.Instance.insuranceSlotNumber == 1 && BlackJackStatics.Instance.EvenAmt[0] > 0)
            {
                

                Vector3 t = insuranceTarget[0].transform.position;
                // Create additional bet and show for winner
                GameObject instance = Instantiate(Insurance_Prefab, t, Quaternion.identity);
                instance.transform.SetParent(insuranceTarget[0].transform, false);

                instance.GetComponent<RectTransform>().anchorMin = insuranceTarget[0].GetComponent<RectTransform>().anchorMin;
                instance.GetComponent<RectTransform>().anchorMax = insuranceTarget[0].GetComponent<RectTransform>().anchorMax;

                CardAnimPositions.Instance.CoinAnimations(instance,
                   t,
                   t,
                   new Vector3(1F, 1F, 1F),
                   new Vector3(1F, 1F, 1F),
                   new Vector3(0F, 0F, 0F),
                   new Vector3(0F, 0F, 0F),
                   0F);

                // The label, debit and coinsTotal increase all use the same insuranceBets entry.
                instance.GetComponentInChildren<Text>().text = BlackJackStatics.Instance.insuranceBets[0].ToString();
                BlackJackStatics.real_money -= BlackJackStatics.Instance.insuranceBets[0];
                CoinsAnimations.Instance.coinsTotal += BlackJackStatics.Instance.insuranceBets[0];
                insurancePrefabslist.Add(instance);
            }
            else if (BlackJackStatics.Instance.insuranceSlotNumber == 2 && BlackJackStatics.Instance.EvenAmt[1] > 0)
            {
                
                Vector3 t = insuranceTarget[1].transform.position;
                // Create additional bet and show for winner
                GameObject instance = Instantiate(Insurance_Prefab, t, Quaternion.identity);
                instance.transform.SetParent(insuranceTarget[1].transform, false);

                instance.GetComponent<RectTransform>().anchorMin = insuranceTarget[1].GetComponent<RectTransform>().anchorMin;
                instance.GetComponent<RectTransform>().anchorMax = insuranceTarget[1].GetComponent<RectTransform>().anchorMax;

                CardAnimPositions.Instance.CoinAnimations(instance,
                        t,
                        t,
                        new Vector3(1F, 1F, 1F),
                        new Vector3(1F, 1F, 1F),
                        new Vector3(0F, 0F, 0F),
                        new Vector3(0F, 0F, 0F),
                        0F);

                instance.GetComponentInChildren<Text>().text = BlackJackStatics.Instance.insuranceBets[1].ToString();
                BlackJackStatics.real_money -= BlackJackStatics.Instance.insuranceBets[1];
                CoinsAnimations.Instance.coinsTotal += BlackJackStatics.Instance.insuranceBets[1];
                insurancePrefabslist.Add(instance);
            }
            else  if (BlackJackStatics.Instance.insuranceSlotNumber == 3 && BlackJackStatics.Instance.EvenAmt[2] > 0)
            {
                

                Vector3 t = insuranceTarget[2].transform.position;
                // Create additional bet and show for winner
                GameObject instance = Instantiate(Insurance_Prefab, t, Quaternion.identity);
                instance.transform.SetParent(insuranceTarget[2].transform, false);

                instance.GetComponent<RectTransform>().anchorMin = insuranceTarget[2].GetComponent<RectTransform>().anchorMin;
                instance.GetComponent<RectTransform>().anchorMax = insuranceTarget[2].GetComponent<RectTransform>().anchorMax;

                CardAnimPositions.Instance.CoinAnimations(instance,
                        t,
                        t,
                        new Vector3(1F, 1F, 1F),
                        new Vector3(1F, 1F, 1F),
                        new Vector3(0F, 0F, 0F),
                        new Vector3(0F, 0F, 0F),
                        0F);

                instance.GetComponentInChildren<Text>().text = BlackJackStatics.Instance.insuranceBets[2].ToString();
                BlackJackStatics.real_money -= BlackJackStatics.Instance.insuranceBets[2];
                CoinsAnimations.Instance.coinsTotal += BlackJackStatics.Instance.insuranceBets[2];
                insurancePrefabslist.Add(instance);
            }
        }

        /// <summary>
        /// Single-slot form of GenerateInsuranceOnAllSlots: only the slot numbered
        /// insuranceSlotNumber (1-based) gets a chip, and only if its insuranceAmt is positive. Any
        /// other slot number creates nothing.
        /// </summary>
        public void GenerateInusranceOnSingleSlot()
        {
            if (BlackJackStatics.Instance.insuranceSlotNumber == 1 && BlackJackStatics.Instance.insuranceAmt[0] > 0)
            {
                Vector3 t = insuranceTarget[0].transform.position;
                // Create additional bet and show for winner
                GameObject instance = Instantiate(Insurance_Prefab, t, Quaternion.identity);
                instance.transform.SetParent(insuranceTarget[0].transform, false);

                instance.GetComponent<RectTransform>().anchorMin = insuranceTarget[0].GetComponent<RectTransform>().anchorMin;
                instance.GetComponent<RectTransform>().anchorMax = insuranceTarget[0].GetComponent<RectTransform>().anchorMax;

                CardAnimPositions.Instance.CoinAnimations(instance,
                   t,
                   t,
                   new Vector3(1F, 1F, 1F),
                   new Vector3(1F, 1F, 1F),
                   new Vector3(0F, 0F, 0F),
                   new Vector3(0F, 0F, 0F),
                   0F);

                instance.GetComponentInChildren<Text>().text = BlackJackStatics.Instance.insuranceAmt[0].ToString();
                BlackJackStatics.real_money -= BlackJackStatics.Instance.insuranceAmt[0];
                CoinsAnimations.Instance.coinsTotal += BlackJackStatics.Instance.insuranceAmt[0];
                insurancePrefabslist.Add(instance);
            }
            else if (BlackJackStatics.Instance.insuranceSlotNumber == 2 && BlackJackStatics.Instance.insuranceAmt[1] > 0)
            {
               
                Vector3 t = insuranceTarget[1].transform.position;
                // Create additional bet and show for winner
                GameObject instance = Instantiate(Insurance_Prefab, t, Quaternion.identity);
                instance.transform.SetParent(insuranceTarget[1].transform, false);

                instance.GetComponent<RectTransform>().anchorMin = insuranceTarget[1].GetComponent<RectTransform>().anchorMin;
                instance.GetComponent<RectTransform>().anchorMax = insuranceTarget[1].GetComponent<RectTransform>().anchorMax;

                CardAnimPositions.Instance.CoinAnimations(instance,
                        t,
                        t,
                        new Vector3(1F, 1F, 1F),
                        new Vector3(1F, 1F, 1F),
                        new Vector3(0F, 0F, 0F),
                        new Vector3(0F, 0F, 0F),
                        0F);

                instance.GetComponentInChildren<Text>().text = BlackJackStatics.Instance.insuranceAmt[1].ToString();
                BlackJackStatics.real_money -= BlackJackStatics.Instance.insuranceAmt[1];
                CoinsAnimations.Instance.coinsTotal += BlackJackStatics.Instance.insuranceAmt[1];
                insurancePrefabslist.Add(instance);
            }
            else if (BlackJackStatics.Instance.insuranceSlotNumber == 3 && BlackJackStatics.Instance.insuranceAmt[2] > 0)
            {
                

                Vector3 t = insuranceTarget[2].transform.position;
                // Create additional bet and show for winner
                GameObject instance = Instantiate(Insurance_Prefab, t, Quaternion.identity);
                instance.transform.SetParent(insuranceTarget[2].transform, false);

                instance.GetComponent<RectTransform>().anchorMin = insuranceTarget[2].GetComponent<RectTransform>().anchorMin;
                instance.GetComponent<RectTransform>().anchorMax = insuranceTarget[2].GetComponent<RectTransform>().anchorMax;

                CardAnimPositions.Instance.CoinAnimations(instance,
                        t,
                        t,
                        new Vector3(1F, 1F, 1F),
                        new Vector3(1F, 1F, 1F),
                        new Vector3(0F, 0F, 0F),
                        new Vector3(0F, 0F, 0F),
                        0F);

                instance.GetComponentInChildren<Text>().text = BlackJackStatics.Instance.insuranceAmt[2].ToString();
                BlackJackStatics.real_money -= BlackJackStatics.Instance.insuranceAmt[2];
                CoinsAnimations.Instance.coinsTotal += BlackJackStatics.Instance.insuranceAmt[2];
                insurancePrefabslist.Add(instance);
            }
        }

        /// <summary>
        /// Shows only the two even-money buttons. Which pop-up is visible is chosen by
        /// NextEvenMoneySlot or EnableEvenMoney.
        /// </summary>
        public void ShowEvenMoneyPopUp()
        {
            for (int i = 0; i < 2; i++)
            {
                evenMoney_Buttons[i].SetActive(true);
            }
        }

        /// <summary>
        /// Shows all four insurance buttons; NextInsuranceSlot chooses the pop-up.
        /// </summary>
        public void ShowInsurancePopUp()
        {
            for (int i = 0; i < 4; i++)
            {
                insurance_Buttons[i].SetActive(true);
            }
        }
         
        /// <summary>
        /// Returns the table to a fresh round. It clears this class's stacks, selections and
        /// highlights, resets card dealing and split state in CardAnimPositions, empties each
        /// slot's hand-value text and turns off every split hand's result markers. splitIndex is
        /// set to -1 so no split hand counts as current.
        /// </summary>
        public void ResetGame()
        {
            BlackJackStatics.Instance.splitIndex = -1; //reset value on game restart.
            DisableHighLightCardSlot();
            CoinsAnimations.Instance.TotalWinAmt = 0;
            // With dealClick false, Update goes back to showing betting buttons from the next
            // frame.
            dealClick = false;
            Slots.Instance.slotHandValue[0].text = string.Empty;
            Slots.Instance.slotHandValue[1].text = string.Empty;
            Slots.Instance.slotHandValue[2].text = string.Empty;
            CardAnimPositions.Instance.FinishcardGame();
            BlackJackStatics.Instance.BlackJackStatsClear();
            TurnChange.Instance.dealerHandValue.SetActive(false);
            TurnChange.Instance.DisablePointers();
            PopUps.Instance.CleanPoPUps();
            CardAnimPositions.Instance.delay = 0;
            Slots.Instance.SlotsClear();
           
            //resetting all the animation
            CardAnimPositions.Instance.playerIndex = 0;
            CardAnimPositions.Instance.dealerIndex = 0;
            CardAnimPositions.Instance.playerTurn = false;
            CardAnimPositions.Instance.dealerTurn = false;
            CardAnimPositions.Instance.distribute = false;
            CardAnimPositions.Instance.dealerCards.Clear();
            SortPlayerCards();
            CardAnimPositions.Instance.resetcardAnim();

            // Clearing these stacks means no stand, insurance or even-money step carries over into
            // the next round.
            standDone = false;
            sortedBetSlots.Clear();
            standStack.Clear();
            insuranceStack.Clear();
            evenMoneyStack.Clear();

            DisableEvenMoney();
            Hit17hitPanel.SetActive(false);
            Hit17hitPanelNumber.GetComponent<Text>().text = string.Empty;
            // prevSelectedSlot is cleared so the next BetHighLight does not restore a slot from
            // the finished round.
            prevSelectedSlot = null;
            CoinsAnimations.Instance.coinsTotal = 0;
            DisableInsurance();

            CardAnimPositions.Instance.again = false;
            // resetSlot runs for all three indexes before both targets are dropped.
            CoinsAnimations.Instance.resetSlot(0);
            CoinsAnimations.Instance.resetSlot(1);
            CoinsAnimations.Instance.resetSlot(2);
            CoinsAnimations.Instance.target = null;
            CardAnimPositions.Instance.target = null;
            DisableHighLightCardSlot();
            splitCards.Clear();
            // The turn-pointer list is emptied, so it must be filled again before the split
            // handlers can match pointer names.
            turnChange.Clear();
            // Each split pair's result and pointer objects are hidden. The SplitCard entries
            // themselves stay in the collection.
            foreach(SplitCard tempSplitCards in CardAnimPositions.Instance.splitPair)
            {               
                tempSplitCards.Bust.SetActive(false);
                tempSplitCards.HouseWins.SetActive(false);
                tempSplitCards.WinAmt.SetActive(false);
                tempSplitCards.Push.SetActive(false);
                tempSplitCards.Pointer.SetActive(false);
            }
        }

        /// <summary>
        /// Hides all three insurance pop-ups and all four insurance buttons.
        /// </summary>
        public void DisableInsurance()
        {
            insurancePopUp[0].SetActive(false);
            insurancePopUp[1].SetActive(false);
            insurancePopUp[2].SetActive(false);
            for(int i=0;i<4;i++)
            {
                insurance_Buttons[i].SetActive(false);
            }
        }

        /// <summary>
        /// Hides all three even-money pop-ups and both even-money buttons.
        /// </summary>
        public void DisableEvenMoney()
        {
            evenMoneyPopUp[0].SetActive(false);
            evenMoneyPopUp[1].SetActive(false);
            evenMoneyPopUp[2].SetActive(false);
            for (int i = 0; i < 2; i++)
            {
                evenMoney_Buttons[i].SetActive(false);
            }
        }

        /// <summary>
        /// Only the first slot whose evenMoneyAuto flag is set gets its pop-up shown, and pop-ups
        /// already showing are not hidden. For example, flags {false, true, true} show only the
        /// pop-up at index 1. Both buttons are shown even when no flag is set.
        /// </summary>
        public void EnableEvenMoney()
        {
            if (BlackJackStatics.Instance.evenMoneyAuto[0])
            {
                evenMoneyPopUp[0].SetActive(true);

            }
            else if (BlackJackStatics.Instance.evenMoneyAuto[1])
            {
                evenMoneyPopUp[1].SetActive(true);

            }
            else if (BlackJackStatics.Instance.evenMoneyAuto[2])
            {
                evenMoneyPopUp[2].SetActive(true);
            }
            for (int i = 0; i < 2; i++)
            {
                evenMoney_Buttons[i].SetActive(true);
            }
        }

        /// <summary>
        /// Rebuilds the list of card slots waiting for cards so it holds slots 0, 1 and 2 in that
        /// order, replacing any previous order.
        /// </summary>
        public void SortPlayerCards()
        {
            Slots.Instance.playerSlotCardToBeDistributed.Clear();
            Slots.Instance.playerSlotCardToBeDistributed.Add(Slots.Instance.CardSlot[0]);
            Slots.Instance.playerSlotCardToBeDistributed.Add(Slots.Instance.CardSlot[1]);
            Slots.Instance.playerSlotCardToBeDistributed.Add(Slots.Instance.CardSlot[2]);
        }

        /// <summary>
        /// Highlights one slot and returns the other two to plain. For example, index 1 hides slot
        /// 1's plain card-slot and bet images and shows its highlight images, while slots 0 and 2
        /// are restored. An index outside 0 to 2 leaves all three plain.
        /// </summary>
        public void HighLightCardSlot(int index)
        {
            for (int i = 0; i < 3; i++)
            {
                if (i == index)
                {
                    // The plain image belongs to the card slot's parent, while the highlight is a
                    // separate CardHighLightSlot object, so both must be switched.
                    Slots.Instance.CardSlot[i].transform.parent.GetComponent<Image>().enabled = false;
                    Slots.Instance.CardHighLightSlot[i].GetComponent<Image>().enabled = true;                  
                    Slots.Instance.BetSlot[i].GetComponent<Image>().enabled = false;
                    Slots.Instance.highLightBetButton[i].GetComponent<Image>().enabled = true;
                }
                else
                {
                    Slots.Instance.CardSlot[i].transform.parent.GetComponent<Image>().enabled = true;
                    Slots.Instance.CardHighLightSlot[i].GetComponent<Image>().enabled = false;
                    Slots.Instance.BetSlot[i].GetComponent<Image>().enabled = true;
                    Slots.Instance.highLightBetButton[i].GetComponent<Image>().enabled = false;
                }
            }
        }
        /// <summary>
        /// Same result as HighLightCardSlot with an index outside 0 to 2: every slot shows its
        /// plain images.
        /// </summary>
        public void DisableHighLightCardSlot()
        {
            for (int i = 0; i < 3; i++)
            {
                Slots.Instance.CardSlot[i].transform.parent.GetComponent<Image>().enabled = true;
                Slots.Instance.CardHighLightSlot[i].GetComponent<Image>().enabled = false;
                Slots.Instance.BetSlot[i].GetComponent<Image>().enabled = true;
                Slots.Instance.highLightBetButton[i].GetComponent<Image>().enabled = false;
            }
        }

        /// <summary>
        /// Plays the push result for one slot. Each chip in that slot is cloned under its BetSlot,
        /// and the clones are animated towards the object ReturnPrefabOnTagBasis returns for them
        /// and destroyed after 1.5 seconds. The slot total is zeroed and the original chips are
        /// hidden.
        /// </summary>
        public void PushAnimation(int index)
        {
            PopUps.Instance.PushPoPUp(index);
            // Track new coins created
            List<GameObject> temp = new List<GameObject>();

            // Create new coins and animate them
            foreach (GameObject j in CoinsAnimations.Instance.betSlots[index].coinStack)
            {
                Vector3 t = j.transform.position;
                // Create additional bet and show for winner
                GameObject instance = Instantiate(j, t, Quaternion.identity);

                instance.transform.SetParent(Slots.Instance.BetSlot[index].transform, false);

                instance.GetComponent<RectTransform>().anchorMin = Slots.Instance.BetSlot[index].GetComponent<RectTransform>().anchorMin;
                instance.GetComponent<RectTransform>().anchorMax = Slots.Instance.BetSlot[index].GetComponent<RectTransform>().anchorMax;

                temp.Add(instance);
            }
            Debug.Log("temp.count : "+ temp.Count);
            foreach (GameObject j in temp)
            {
                Vector3 start = j.transform.position;
                // The destination is looked up per clone, so clones of different chip types can
                // fly to different places.
                Vector3 end = CoinsAnimations.Instance.ReturnPrefabOnTagBasis(j).transform.position;

                CardAnimPositions.Instance.CoinAnimations(j, start, end, new Vector3(1F, 1F, 1F), new Vector3(0F, 0F, 0F), new Vector3(0F, 0F, 0F), new Vector3(0F, 0F, 0F), 1F);
            }
            // The callback holds the temp list, so the clones stay alive until it runs 1.5 seconds
            // later.
            Delayed.Function(delegate
            {
                // executed after a delay
                foreach (GameObject j in temp)
                {
                    Destroy(j);
                }
            }, 1.5f);

            // The total is zeroed without changing real_money here. The original chips are only
            // deactivated and stay in coinStack until ClearAll or ClearAllReset destroys them.
            CoinsAnimations.Instance.betTotalAmount[index] = 0;
            // Make original bets false
            foreach (GameObject j in CoinsAnimations.Instance.betSlots[index].coinStack)
            {
                j.SetActive(false);
            }
        }
    }
}
