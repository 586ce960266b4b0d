using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace BlackJack
{
    /// <summary>
    /// Code in this class calls back through Instance, for example Instance.onStand and
    /// Instance.onDeal inside reply handlers. Those calls reach whichever component Instance
    /// resolved, which is this one when it is the only copy in the scene.
    /// </summary>
    public class SFSBlackJack : MonoBehaviour
    {
        /// <summary>
        /// Cache behind Instance. It stays null until the first Instance read, and this class
        /// assigns it nowhere else.
        /// </summary>
        private static SFSBlackJack instance;
        /// <summary>
        /// Seconds that winner waits before applying the results. PlayerBlackJack sets it to 4, 5
        /// or 6 and nothing in this class resets it, so it keeps the last value set across rounds
        /// (0 before any set).
        /// </summary>
        private float timedelay;

        /// <summary>
        /// Lazy accessor: the scene search runs on the first read and again whenever the cached
        /// reference compares equal to null.
        /// </summary>
        public static SFSBlackJack Instance
        {
            get
            {
                // Unity's overloaded equality treats a destroyed component as null, so a destroyed
                // cached instance also triggers a fresh FindObjectOfType search. That search
                // returns null when no active component of this type exists.
                if (instance == null)
                    instance = FindObjectOfType<SFSBlackJack>();
                return instance;
            }
        }
        public GameObject coinHighlight;
        public double betAmt = 0;
        public string userName;
        /// <summary>
        /// Per-spot bet totals, copied from CoinsAnimations.Instance.betTotalAmount at the start of
        /// onDeal and passed to the deal request. A value of 0 means the spot carries no bet.
        /// </summary>
        public double slot1DealBet = 0;
        public double slot2DealBet = 0;
        public double slot3DealBet = 0;
        public int userId;
        public int gameId;
        public int clientId;
        /// <summary>
        /// Static holder for the raw dealer card strings. DealerCondition replaces the array each
        /// time a reply carries a dealerCardList.
        /// </summary>
        public static class LoadDealerCondition
        {
            public static string[] dealerCards;
        }
        /// <summary>
        /// Command names compared in SFS_ExtensionResponseReceived. The switch matches them
        /// exactly, so a command that differs in case or spelling falls through with no effect.
        /// </summary>
        public class AutoRespone
        {
            public const string CardDistribution = "CardDistribution";
            public const string DealerCardDistribution = "DealerCardDistribution";
            /// <summary>
            /// Listed for matching; the dispatch case for this name runs no handler.
            /// </summary>
            public const string GameCondition = "GameCondition";
            public const string PushHand = "PushHand";
            public const string DealerBlackJack = "DealerBlackJack";
            public const string InsuranceAuto = "InsuranceAuto";
            public const string DealerCondition = "DealerCondition";
            public const string winner = "winner";
            public const string PlayerBlackJack = "PlayerBlackJack";
            public const string Rebet = "Rebet";
            public const string SplitCardAuto = "SplitCardAuto";
            public const string EvenMoneyAuto = "EvenMoneyAuto";
        }
        int val1 = 0, val2 = 0, val3 = 0;
        string msg;
        bool res = false;
        double amt1 = 0, amt2 = 0, amt3 = 0;
        int stringArr = 0;
        /// <summary>
        /// Dealer hand value from the last DealerCardDistribution command, also copied into
        /// BlackJackStatics.Instance.dealerHandValue.
        /// </summary>
        int dealerHandValue = 0;
        bool isBlackJackOnFirstSlot;
        bool isBlackJackOnSecondSlot;
        bool isBlackJackOnThirdSlot;
        bool dealerBlackJack;
        bool isBust;
        bool isDealerBust;
        /// <summary>
        /// 1-based spot number of the hand being acted on, chosen from the coin target's tag in
        /// onHit and onStand. onHitSuccess branches on it, so it must still name the hit spot when
        /// the reply arrives.
        /// </summary>
        public int indexOfSlot;
        /// <summary>
        /// Insurance flag taken from the last InsuranceAuto command.
        /// </summary>
        public bool isInsurance;
        Animator anim;
        /// <summary>
        /// Both this field and anim are filled from the object tagged BufferingIndicator in
        /// OnGetItems. AdsOnStore toggles the object and its isLoadingItems animator flag.
        /// </summary>
        GameObject bufferingIndicator;
        private static Dictionary<string, int> nb;
        /// <summary>
        /// Subscribes both SFS events for as long as the component is enabled. OnDisable removes
        /// the same handlers, so a disabled or destroyed component receives no further callbacks.
        /// </summary>
        private void OnEnable()
        {
            SFS.ExtensionResponseReceived += SFS_ExtensionResponseReceived;
            SFS.ConnectionToServerLost += OnConnectionLost;
        }

        /// <summary>
        /// Mirrors OnEnable. Without these removals the SFS events would keep calling into a
        /// component that is gone.
        /// </summary>
        private void OnDisable()
        {
            SFS.ExtensionResponseReceived -= SFS_ExtensionResponseReceived;
            SFS.ConnectionToServerLost -= OnConnectionLost;
        }
        // Start is called before the first frame update
        void Start()
        {
            
        }

        /// <summary>
        /// Entry point for the store item list. It locates the buffering indicator by tag, hides it
        /// and hands off to AdsOnStore, which shows the indicator, waits and then requests the
        /// items.
        /// </summary>
        public void OnGetItems()
        {
            try
            {
                // The animator lookup runs before the object lookup. If it throws,
                // bufferingIndicator is not assigned by this call, and the catch only logs before
                // execution continues below.
                anim = GameObject.FindGameObjectWithTag("BufferingIndicator").GetComponent<Animator>();
                bufferingIndicator = GameObject.FindGameObjectWithTag("BufferingIndicator");
            }
            catch(Exception)
            {
                Debug.Log("GameObject Not found");
            }
            // Starts hidden so that AdsOnStore's first step is the one that makes it visible.
            bufferingIndicator.SetActive(false);
            // The coroutine belongs to this component, so deactivating or destroying its object
            // stops the wait before the item request is sent.
            StartCoroutine(AdsOnStore());
        }

        /// <summary>
        /// Shows the indicator with isLoadingItems raised for a fixed two seconds, hides it, then
        /// sends the item request. The request leaves only after the wait, so items cannot reach
        /// the store UI sooner than two seconds after OnGetItems.
        /// </summary>
        IEnumerator AdsOnStore()
        {
            bufferingIndicator.SetActive(true);
            anim.SetBool("isLoadingItems", true);
            yield return new WaitForSeconds(2f);
            bufferingIndicator.SetActive(false);
            anim.SetBool("isLoadingItems", false);
            // On success the whole reply goes to InAppPurchaseUnity.instance.AddProductToUI. On
            // failure the error is only logged and the store UI is left as it was.
            BlackJackHandlers.GetItemsHandler(OnGetItemSuccess, OnGetItemFailure);
        }
        void OnGetItemSuccess(SFSObject dataObject, Sfs2X.Entities.Room room)
        {
            InAppPurchaseUnity.instance.AddProductToUI(dataObject);
        }
        void OnGetItemFailure(string error)
        {
            Debug.Log("unable to get item server error");
        }

        /*Deals*/

        public void onDeal()
        {
            // Bet totals are read from the coin animation state at the moment of the deal, so
            // chips placed later do not change what this request sends.
            Instance.slot1DealBet = CoinsAnimations.Instance.betTotalAmount[0];
            Instance.slot2DealBet = CoinsAnimations.Instance.betTotalAmount[1];
            Instance.slot3DealBet = CoinsAnimations.Instance.betTotalAmount[2];
            // Spots are checked in the order 3, 2, 1, and each spot with a bet overwrites the card
            // and coin targets, so the targets end on the lowest-numbered spot holding a bet.
            // Example: bets on spots 2 and 3 leave CardSlot[1] and BetSlot[1] as the targets. Each
            // spot with a bet also writes its 1-based number into insuranceSlot; a spot without a
            // bet keeps its earlier insuranceSlot value.
            if (CoinsAnimations.Instance.betTotalAmount[2] > 0)
            {
                BlackJackStatics.Instance.insuranceSlot[2] = 3;
                CardAnimPositions.Instance.target = Slots.Instance.CardSlot[2];
                CoinsAnimations.Instance.target = Slots.Instance.BetSlot[2];
            }
            if (CoinsAnimations.Instance.betTotalAmount[1] > 0)
            {
                BlackJackStatics.Instance.insuranceSlot[1] = 2;
                CardAnimPositions.Instance.target = Slots.Instance.CardSlot[1];
                CoinsAnimations.Instance.target = Slots.Instance.BetSlot[1];
            }
            // Checked last so that spot 1 wins when it holds a bet. onHit, onStand and onSplitCard
            // pick their spot from CoinsAnimations.Instance.target.tag, so this order decides
            // which spot acts first.
            if (CoinsAnimations.Instance.betTotalAmount[0] > 0)
            {
                BlackJackStatics.Instance.insuranceSlot[0] = 1;
                CardAnimPositions.Instance.target = Slots.Instance.CardSlot[0];
                CoinsAnimations.Instance.target = Slots.Instance.BetSlot[0];
            }
            try
            {
                // Sends the command name, the three bets, the user id, a fixed 4 and the blackjack
                // client id. The reply goes to OnDealSuccess, and errors reported by the server go
                // to onFailure.
                BlackJackHandlers.DealHandler("Deal", slot1DealBet, slot2DealBet, slot3DealBet, UserStatics.userId.Value, 4, GameStatics.BlackjackClientId, OnDealSuccess, onFailure);
            }
            catch (Exception e)
            {
                // Only exceptions thrown while building or sending the request reach this catch.
                // They are reported with the method name, the class name and the exception text,
                // and the deal is not retried.
                GameHandlers.Auth.ErrorHandlingRequest("onDeal", "SFSBlackJack", e + "", ErrorHandlingSuccess, ErrorHandlingFail);
            }
        }
        /// <summary>
        /// Error text containing "server" in any letter case gets a modal popup and the method
        /// returns; any other text is shown as a toast. Example: "Server busy" lowers to "server
        /// busy" and opens the popup.
        /// </summary>
        public void onDealFailure(string error)
        {
            if (error.ToLower().Contains("server"))
            {
                Popup.Show("NOTICE!", error, "Ok");
                return;
            }
            Toast.Show(error);
        }
        /// <summary>
        /// Sends a hit for the spot named by the coin target's tag: betSlot1, betSlot2 and betSlot3
        /// map to 1, 2 and 3. A tag matching none of them leaves indexOfSlot at its previous value,
        /// and the request still goes out with that value.
        /// </summary>
        public void onHit()
        {
            // Reset on each hit. The value 0 addresses an unsplit hand, and the split branch below
            // replaces it with splitIndex so the server hits the split hand now in play.
            BlackJackStatics.Instance.hitSlotIndex = 0;
            if (CoinsAnimations.Instance.target.tag == "betSlot1")
            {
                indexOfSlot = 1;
                // The card target moves onto the spot only when no split is in progress and no
                // split cards are queued. During a split the target stays where onSplitCardSuccess
                // placed it.
                if (ConditionalUI.Instance.splitCards.Count <= 0 && !BlackJackStatics.Instance.isSplitting)
                {
                    CardAnimPositions.Instance.target = Slots.Instance.CardSlot[0];
                }
            }
            else if (CoinsAnimations.Instance.target.tag == "betSlot2")
            {
                indexOfSlot = 2;
                if (ConditionalUI.Instance.splitCards.Count <= 0 && !BlackJackStatics.Instance.isSplitting)
                {
                    CardAnimPositions.Instance.target = Slots.Instance.CardSlot[1];
                }
            }
            else if (CoinsAnimations.Instance.target.tag == "betSlot3")
            {
                indexOfSlot = 3;
                if (ConditionalUI.Instance.splitCards.Count <= 0 && !BlackJackStatics.Instance.isSplitting)
                {
                    CardAnimPositions.Instance.target = Slots.Instance.CardSlot[2];
                }
            }
            if (BlackJackStatics.Instance.isSplitting)
            {
                BlackJackStatics.Instance.hitSlotIndex = BlackJackStatics.Instance.splitIndex;
            }
            else
            {
                // Outside split mode, each hit clears alreadySplit.
                BlackJackStatics.Instance.alreadySplit = false;
            }
            try
            {
                // indexOfSlot is 1-based. onHitSuccess reads the same field when the reply arrives
                // to choose which spot's keys to read.
                BlackJackHandlers.HitHandler(indexOfSlot, BlackJackStatics.Instance.hitSlotIndex, onHitSuccess, onFailure);
            }
            catch (Exception e)
            {
                GameHandlers.Auth.ErrorHandlingRequest("onHit", "SFSBlackJack", e + "", ErrorHandlingSuccess, ErrorHandlingFail);
            }
        }

        /// <summary>
        /// Asks the server for the previous round's bets. RebetSucess restores them and starts a
        /// new deal after a delay.
        /// </summary>
        public void onRebet()
        {
            try
            {
                BlackJackHandlers.Rebet(RebetSucess, onFailure);
            }
            catch (Exception e)
            {
                GameHandlers.Auth.ErrorHandlingRequest("onRebet", "SFSBlackJack", e + "", ErrorHandlingSuccess, ErrorHandlingFail);
            }
        }
        /// <summary>
        /// Doubles the spot held in BlackJackStatics.Instance.doubleSlotNumber, a field this class
        /// reads but never assigns. onDoubleSuccess branches on the same field, so it must keep its
        /// value until the reply arrives.
        /// </summary>
        public void OnDouble()
        {
            try
            {
                BlackJackHandlers.DoubleHandler(BlackJackStatics.Instance.doubleSlotNumber, onDoubleSuccess, onFailure);
            }
            catch (Exception e)
            {
                GameHandlers.Auth.ErrorHandlingRequest("OnDouble", "SFSBlackJack", e + "", ErrorHandlingSuccess, ErrorHandlingFail);
            }
        }

        /// <summary>
        /// Sends a stand for the spot named by the coin target's tag and records that spot in both
        /// indexOfSlot and standSlotNumber; onStandSuccess uses standSlotNumber to decide which
        /// total to store. onHitSuccess and onDoubleSuccess also call this method for their
        /// automatic stands.
        /// </summary>
        public void onStand()
        {
            // Same hand-selection rule as onHit: 0 for an unsplit hand, splitIndex while
            // splitting. If the tag matches no spot, standSlotNumber keeps the value from the
            // previous stand.
            BlackJackStatics.Instance.standSlotIndex = 0;
            if (CoinsAnimations.Instance.target.tag == "betSlot1")
            {
                indexOfSlot = 1;
                BlackJackStatics.Instance.standSlotNumber = 1;
            }
            else if (CoinsAnimations.Instance.target.tag == "betSlot2")
            {
                indexOfSlot = 2;
                BlackJackStatics.Instance.standSlotNumber = 2;
            }
            else if (CoinsAnimations.Instance.target.tag == "betSlot3")
            {
                indexOfSlot = 3;
                BlackJackStatics.Instance.standSlotNumber = 3;
            }

            if (BlackJackStatics.Instance.isSplitting)
            {
                BlackJackStatics.Instance.standSlotIndex = BlackJackStatics.Instance.splitIndex;
            }
            else
            {
                BlackJackStatics.Instance.alreadySplit = false;
            }

            try
            {
                BlackJackHandlers.StandHandler(BlackJackStatics.Instance.standSlotNumber, BlackJackStatics.Instance.standSlotIndex, onStandSuccess, onFailure);
                // An empty standStack only produces a log line; the request above has been sent
                // either way.
                if (ConditionalUI.Instance.standStack.Count == 0)
                {
                    Debug.Log("called ........");
                }
            }
            catch (Exception e)
            {
                GameHandlers.Auth.ErrorHandlingRequest("onStand", "SFSBlackJack", e + "", ErrorHandlingSuccess, ErrorHandlingFail);
            }
        }


        /// <summary>
        /// Sends the insurance decision: the all-spots flag plus the insuranceSlot array that
        /// onDeal filled with 1, 2 and 3 for spots holding bets. onInsuranceSuccess then refreshes
        /// the balance, the allowed actions and the buttons.
        /// </summary>
        public void InsuranceHandler()
        {


            try
            {
                BlackJackHandlers.InsuranceHandler(BlackJackStatics.Instance.isInsurancetoAll, BlackJackStatics.Instance.insuranceSlot, onInsuranceSuccess, onFailure);
            }
            catch (Exception e)
            {
                GameHandlers.Auth.ErrorHandlingRequest("InsuranceHandler", "SFSBlackJack", e + "", ErrorHandlingSuccess, ErrorHandlingFail);
            }

        }

        /// <summary>
        /// Sends the three even-money choices. EvenMoney resets this array to all false when an
        /// offer arrives, so it carries whatever the UI set after that point.
        /// </summary>
        public void EvenMoneyHandler()
        {
            try
            {
                BlackJackHandlers.EvenMoney(BlackJackStatics.Instance.evenMoneyStatus, onEvenMoneySuccess, onFailure);
            }
            catch (Exception e)
            {
                GameHandlers.Auth.ErrorHandlingRequest("EvenMoneyHandler", "SFSBlackJack", e + "", ErrorHandlingSuccess, ErrorHandlingFail);
            }
        }
        /// <summary>
        /// The reply is accepted without any change on the client. Even-money amounts are applied
        /// later in winner, for spots whose evenMoneyStatus is true.
        /// </summary>
        public void onEvenMoneySuccess(SFSObject dataObj, Sfs2X.Entities.Room room)
        {

        }

        /// <summary>
        /// A split needs a balance that covers a second bet equal to the spot's current bet. For
        /// example, a bet of 50 with a real_money of 40 shows the insufficient-funds panel, leaves
        /// split mode and sends nothing. A balance equal to the bet passes. If the coin target
        /// matches no spot tag, the request is sent without this check.
        /// </summary>
        public void onSplitCard()
        {
            if (CoinsAnimations.Instance.target.tag == "betSlot1")
            {
                if (CoinsAnimations.Instance.betTotalAmount[0] > BlackJackStatics.real_money)
                {
                    ConditionalUI.Instance.InSufficientAmountSplit.SetActive(true);
                    // The chained assignment clears both split flags, so the UI leaves split mode
                    // when the balance falls short.
                    BlackJackStatics.Instance.splitClicked = BlackJackStatics.Instance.isSplitting = false;
                    return;
                }
            }
            else if (CoinsAnimations.Instance.target.tag == "betSlot2")
            {
                if (CoinsAnimations.Instance.betTotalAmount[1] > BlackJackStatics.real_money)
                {
                    ConditionalUI.Instance.InSufficientAmountSplit.SetActive(true);
                    BlackJackStatics.Instance.splitClicked = BlackJackStatics.Instance.isSplitting = false;
                    return;
                }
            }
            else if (CoinsAnimations.Instance.target.tag == "betSlot3")
            {
                if (CoinsAnimations.Instance.betTotalAmount[2] > BlackJackStatics.real_money)
                {
                    ConditionalUI.Instance.InSufficientAmountSplit.SetActive(true);
                    BlackJackStatics.Instance.splitClicked = BlackJackStatics.Instance.isSplitting = false;
                    return;
                }
            }
            // The balance check above follows the coin target's tag, while the request uses
            // splitSlotNumber, so the two are expected to name the same spot. onSplitCardSuccess
            // also branches on splitSlotNumber.
            BlackJackHandlers.SplitCardHandler(BlackJackStatics.Instance.splitSlotNumber, onSplitCardSuccess, onFailure);
        }




        /*User Balance */

        public void showCurrentBalance(string name)
        {
            try
            {
                Debug.Log("showCurrentBalance() called : ");
                // Fetches the user record for the blackjack client id. showCurrentBalanceSucces
                // then overwrites BlackJackStatics.real_money and the balance label.
                BlackJackHandlers.GetUserDetailsHandler(GameStatics.BlackjackClientId, showCurrentBalanceSucces, showCurrentBalanceFailure);
            }
            catch (Exception e)
            {
                GameHandlers.Auth.ErrorHandlingRequest("showCurrentBalance", "SFSBlackJack", e + "", ErrorHandlingSuccess, ErrorHandlingFail);
            }
        }

        void showCurrentBalanceSucces(SFSObject dataObj, Sfs2X.Entities.Room room)
        {
            // real_money is the balance that onSplitCard checks against. The deal, split,
            // insurance and double replies also overwrite it, each from its own key.
            BlackJackStatics.real_money = dataObj.GetDouble("real_money");
            // Shown with the default ToString format of the current culture.
            UserDetails.Instance.userBalance.text = BlackJackStatics.real_money.ToString();
            Debug.Log("BlackJackStatics.real_money : " + BlackJackStatics.real_money);
        }
        void showCurrentBalanceFailure(string error)
        {
            Debug.Log("showCurrentBalanceFailure(string error) ");
        }


        /*Deal*/
        void OnDealSuccess(SFSObject dataObj, Sfs2X.Entities.Room room)
        {
            // A missing message is only logged; the fields below are still read from the reply.
            if (dataObj.IsNull("message"))
                Debug.Log("Response in Player Deal is null");
            // currentAmt from the deal reply replaces the stored balance. The four action flags
            // that follow set which of hit, split, stand and double are allowed for the first
            // decision.
            BlackJackStatics.real_money = dataObj.GetDouble("currentAmt");
            string message = SFSExt.GetString(dataObj, "message");
            bool status = dataObj.GetBool("status");
            BlackJackStatics.Instance.isHitAllowed = dataObj.GetBool("isHitAllowed");
            BlackJackStatics.Instance.isSplit = dataObj.GetBool("isSplit");
            BlackJackStatics.Instance.isStand = dataObj.GetBool("isStand");
            BlackJackStatics.Instance.isDouble = dataObj.GetBool("isDouble");
            Debug.Log("message : " + message);
            Debug.Log("status : " + status);
            Debug.Log("BlackJackStatics.Instance.isHitAllowed : " + BlackJackStatics.Instance.isHitAllowed);
            Debug.Log("BlackJackStatics.Instance.isSplit : " + BlackJackStatics.Instance.isSplit);
            Debug.Log("BlackJackStatics.Instance.isStand : " + BlackJackStatics.Instance.isStand);
            Debug.Log("BlackJackStatics.Instance.isDouble : " + BlackJackStatics.Instance.isDouble);
        }
        /// <summary>
        /// Empty. onDeal registers OnDealSuccess, whose name differs from this one only in letter
        /// case.
        /// </summary>
        void onDealSuccess(SFSObject dataObj, Sfs2X.Entities.Room room)
        {
           
        }

        /*Hit*/
        void onHitSuccess(SFSObject dataObj, Sfs2X.Entities.Room room)
        {
            Debug.Log("inside hitSuccess");
            Debug.Log("indexOfSlot : " + indexOfSlot);

            // Three parallel branches handle spots 1, 2 and 3, each reading that spot's keys:
            // firstSlotHitCard, secondSlotHitCard or thirdSlotHitCard, and the matching point,
            // bust and permission keys. In every array, element [0] belongs to the spot's first
            // hand and element [1] to a split spot's second hand.
            if (indexOfSlot == 1)
            {
                
                Slots.Instance.slotHandValue[0].resizeTextMaxSize = 48;
                string[] stringArr = null;
                // Each element is one hand's card ids joined by commas, and the card just drawn is
                // the last id in that list.
                string[] stringArr1 = dataObj.GetUtfStringArray("firstSlotHitCard");
                // Hand totals arrive as strings. They are later tested with int.TryParse, so a
                // total that does not parse as an integer skips the 21 checks without throwing.
                string[] stringArr2 = dataObj.GetUtfStringArray("slotFirstCardPoint");
                string slotHand = stringArr2[0];
                bool[] isBustonFirstSlot = dataObj.GetBoolArray("isBustonFirstSlot");
                // Starts from the first hand's bust flag; the second-hand branch below replaces it
                // with element [1].
                BlackJackStatics.Instance.isbust1 = isBustonFirstSlot[0];
                if (BlackJackStatics.Instance.isSplitting)
                {
                    // splitIndex 1 is the second hand of the split, so the arrays are read at [1].
                    // splitIndex 0 reads [0], and any other value takes neither branch.
                    if (BlackJackStatics.Instance.splitIndex == 1)
                    {
                        // Example: an entry of "5,18,40" splits into three ids, and the last one,
                        // 40, is parsed as the new card.
                        stringArr = stringArr1[1].Split(',');
                        BlackJackStatics.Instance.firstSlot2SplitCardsvalue = stringArr2[1];
                        int a1 = int.Parse(stringArr[stringArr.Length - 1]);
                        // The card is added to the shared playerCards list before OnHitClick runs,
                        // and the hit, double and split paths all keep that order. playerIsHitting
                        // is raised only on hits.
                        BlackJackStatics.Instance.playerCards.Add(a1);
                        BlackJackStatics.Instance.playerIsHitting = true;
                        ConditionalUI.Instance.OnHitClick();
                        Debug.Log("hit a : " + a1);
                        // The hand total label sits under child 1 of the card target's parent, and
                        // child 2 is the bust marker shown below, so that hierarchy must keep
                        // those positions.
                        CardAnimPositions.Instance.target.transform.parent.GetChild(
                            1).GetComponentInChildren<Text>().text = BlackJackStatics.
                            Instance.firstSlot2SplitCardsvalue;
                        // Replaces the first-hand value read before the branch, so the bust test
                        // below concerns the second hand.
                        BlackJackStatics.Instance.isbust1 = isBustonFirstSlot[1];
                        if (BlackJackStatics.Instance.isbust1)
                        {
                            CardAnimPositions.Instance.target.transform.parent.GetChild(2).gameObject.SetActive(true);
                            // A busted split hand moves play on through SplitHit, which calls
                            // ConditionalUI.Instance.OnStandClickSplit1. The permission flags are
                            // not updated on this path.
                            SplitHit();
                        }
                        else
                        {
                            int test;
                            // Automatic stand on a split hand: only a total that parses as an
                            // integer and equals exactly 21 calls OnStandClickSplit. Example: "21"
                            // stands and "20" does not, while a non-numeric total is stopped by
                            // TryParse before int.Parse can throw.
                            if (BlackJackStatics.Instance.splitIndex == 1)
                            {
                                if (((int.TryParse(BlackJackStatics.Instance.firstSlot2SplitCardsvalue,
                                    out test)) && (BlackJackStatics.Instance.splitIndex == 1)))
                                    if (((int.Parse(BlackJackStatics.Instance.firstSlot2SplitCardsvalue) == 21) 
                                        && (BlackJackStatics.Instance.splitIndex == 1)))
                                {
                                    ConditionalUI.Instance.OnStandClickSplit();
                                }
                            }
                            // playerCards cannot be empty here, because a card was added above.
                            Debug.Log("BlackJackStatics.Instance.playelast : " + BlackJackStatics.Instance.playerCards[BlackJackStatics.Instance.playerCards.Count - 1]);
                            // The permission arrays carry one flag per hand, and element [1]
                            // belongs to the second hand.
                            bool[] isHitonFirstSlot = dataObj.GetBoolArray("isHitonFirstSlot");
                            bool[] isStandonFirstSlot = dataObj.GetBoolArray("isStandonFirstSlot");
                            bool[] isFirstSplitAllowed = dataObj.GetBoolArray("isFirstSplitAllowed");
                            bool[] isFirstDoubleAllowed = dataObj.GetBoolArray("isFirstDoubleAllowed");
                            BlackJackStatics.Instance.isHitAllowed = isHitonFirstSlot[1];
                            BlackJackStatics.Instance.isStand = isStandonFirstSlot[1];
                            BlackJackStatics.Instance.isSplit = isFirstSplitAllowed[1];
                            BlackJackStatics.Instance.isDouble = isFirstDoubleAllowed[1];
                            Debug.Log("isHitAllowed : " + BlackJackStatics.Instance.isHitAllowed);
                            Debug.Log("isStandAllowed : " + BlackJackStatics.Instance.isHitAllowed);
                            Debug.Log("isSplitAllowed : " + BlackJackStatics.Instance.isSplit);
                            Debug.Log("isDoubleAllowed : " + BlackJackStatics.Instance.isDouble);
                        }
                    }
                    else if (BlackJackStatics.Instance.splitIndex == 0)
                    {
                        // First hand of the split. Its bust flag already came from element [0]
                        // before the branch.
                        stringArr = stringArr1[0].Split(',');
                        BlackJackStatics.Instance.firstSlot1SplitCardsvalue = stringArr2[0];
                        int a1 = int.Parse(stringArr[stringArr.Length - 1]);
                        BlackJackStatics.Instance.playerCards.Add(a1);
                        BlackJackStatics.Instance.playerIsHitting = true;
                        ConditionalUI.Instance.OnHitClick();
                        Debug.Log("hit a : " + a1);
                        CardAnimPositions.Instance.target.transform.parent.GetChild(
                            1).GetComponentInChildren<Text>().text = BlackJackStatics.
                            Instance.firstSlot1SplitCardsvalue;
                        // Tests the bust flag set before the branch, which is the first hand's
                        // element [0].
                        if (BlackJackStatics.Instance.isbust1)
                        {
                            CardAnimPositions.Instance.target.transform.parent.GetChild(2).gameObject.SetActive(true);
                            SplitHit();
                        }
                        else
                        {
                            int test;
                            if (BlackJackStatics.Instance.splitIndex == 0)
                            {
                                // Same exact-21 rule as the second-hand branch, applied to
                                // firstSlot1SplitCardsvalue.
                                if (((int.TryParse(BlackJackStatics.Instance.firstSlot1SplitCardsvalue,
                                    out test)) && (BlackJackStatics.Instance.splitIndex == 0)))
                                    if (((int.Parse(BlackJackStatics.Instance.firstSlot1SplitCardsvalue) == 21)
                                        && (BlackJackStatics.Instance.splitIndex == 0)))
                                    {
                                        ConditionalUI.Instance.OnStandClickSplit();
                                    }
                            }
                            Debug.Log("BlackJackStatics.Instance.playelast : " + BlackJackStatics.Instance.playerCards[BlackJackStatics.Instance.playerCards.Count - 1]);
                            bool[] isHitonFirstSlot = dataObj.GetBoolArray("isHitonFirstSlot");
                            bool[] isStandonFirstSlot = dataObj.GetBoolArray("isStandonFirstSlot");
                            bool[] isFirstSplitAllowed = dataObj.GetBoolArray("isFirstSplitAllowed");
                            bool[] isFirstDoubleAllowed = dataObj.GetBoolArray("isFirstDoubleAllowed");
                            BlackJackStatics.Instance.isHitAllowed = isHitonFirstSlot[0];
                            BlackJackStatics.Instance.isStand = isStandonFirstSlot[0];
                            BlackJackStatics.Instance.isSplit = isFirstSplitAllowed[0];
                            BlackJackStatics.Instance.isDouble = isFirstDoubleAllowed[0];
                            Debug.Log("isHitAllowed : " + BlackJackStatics.Instance.isHitAllowed);
                            Debug.Log("isStandAllowed : " + BlackJackStatics.Instance.isHitAllowed);
                            Debug.Log("isSplitAllowed : " + BlackJackStatics.Instance.isSplit);
                            Debug.Log("isDoubleAllowed : " + BlackJackStatics.Instance.isDouble);
                        }
                    }
                }
                else
                {
                    // Unsplit hand: the last element of the card array is used, and the first
                    // total becomes the spot's stored hand value. The split branches keep their
                    // totals in the split fields instead.
                    stringArr = stringArr1[stringArr1.Length - 1].Split(',');
                    BlackJackStatics.Instance.slotHandValue[0] = slotHand;
                    int a1 = int.Parse(stringArr[stringArr.Length - 1]);
                    BlackJackStatics.Instance.playerCards.Add(a1);
                    BlackJackStatics.Instance.playerIsHitting = true;
                    ConditionalUI.Instance.OnHitClick();
                    Debug.Log("hit a : " + a1);
                }
                // Marks the spot as hit and hides the split button after any hit, split or not.
                BlackJackStatics.Instance.ishit[0] = true;
                ConditionalUI.Instance.splitButton.SetActive(false);
                // The follow-up runs only for an unsplit hand: not in split mode and at most one
                // total in the reply. Example: a reply with two totals is treated as split and
                // skips the bust and 21 handling below.
                if (((!BlackJackStatics.Instance.isSplitting)) && (stringArr2.Length <= 1))
                {
                    // On a bust the popup shows for index 0. If standStack holds more than one
                    // entry, one entry is popped, the flags are re-enabled, the buttons refreshed,
                    // a stand click simulated and the turn pointer moved; the pointer then moves
                    // once more in either case. Example: two entries leave one entry and two
                    // pointer moves, while one entry is left untouched with one move.
                    if (BlackJackStatics.Instance.isbust1)
                    {
                        PopUps.Instance.BustPopUps(0);
                        if (ConditionalUI.Instance.standStack.Count > 1)
                        {
                            ConditionalUI.Instance.standStack.Pop();
                            // Hit, stand and double are raised before showButton and disableButton
                            // run, so the refresh sees them raised for the hand that plays next.
                            BlackJackStatics.Instance.isHitAllowed = true;
                            BlackJackStatics.Instance.isStand = true;
                            BlackJackStatics.Instance.isDouble = true;
                            ConditionalUI.Instance.showButton();
                            ConditionalUI.Instance.disableButton();
                            ConditionalUI.Instance.OnStandClick();
                            TurnChange.Instance.changeTurnPointer();
                            Debug.Log("Stand done!!");
                        }
                        TurnChange.Instance.changeTurnPointer();
                    }
                    else
                    {
                        // Not bust: the allowed actions for the next decision come from element
                        // [0] of the first-slot permission arrays.
                        Debug.Log("BlackJackStatics.Instance.playelast : " + BlackJackStatics.Instance.playerCards[BlackJackStatics.Instance.playerCards.Count - 1]);
                        bool[] isHitonFirstSlot = dataObj.GetBoolArray("isHitonFirstSlot");
                        bool[] isStandonFirstSlot = dataObj.GetBoolArray("isStandonFirstSlot");
                        bool[] isFirstSplitAllowed = dataObj.GetBoolArray("isFirstSplitAllowed");
                        bool[] isFirstDoubleAllowed = dataObj.GetBoolArray("isFirstDoubleAllowed");
                        BlackJackStatics.Instance.isHitAllowed = isHitonFirstSlot[0];
                        BlackJackStatics.Instance.isStand = isStandonFirstSlot[0];
                        BlackJackStatics.Instance.isSplit = isFirstSplitAllowed[0];
                        BlackJackStatics.Instance.isDouble = isFirstDoubleAllowed[0];
                        Debug.Log("isHitAllowed : " + BlackJackStatics.Instance.isHitAllowed);
                        Debug.Log("isStandAllowed : " + BlackJackStatics.Instance.isHitAllowed);
                        Debug.Log("isSplitAllowed : " + BlackJackStatics.Instance.isSplit);
                        Debug.Log("isDoubleAllowed : " + BlackJackStatics.Instance.isDouble);
                    }
                    // The buttons are refreshed after the flags are set, so they reflect this
                    // reply's permissions.
                    ConditionalUI.Instance.showButton();
                    ConditionalUI.Instance.disableButton();
                    int test;
                    // Automatic stand at exactly 21: the total must parse and equal 21. Unlike the
                    // bust path, one stack entry is enough here, and onStand also sends a stand
                    // request for the spot named by the coin target.
                    if (((int.TryParse(BlackJackStatics.Instance.slotHandValue[0], out test))
                        && (Instance.indexOfSlot == 1)))
                        if (((int.Parse(BlackJackStatics.Instance.slotHandValue[0]) == 21)
                        && (Instance.indexOfSlot == 1)))
                    {
                        if (ConditionalUI.Instance.standStack.Count > 0)
                        {
                            // The pop comes before onStand and OnStandClick, which keeps
                            // standStack in step with the stand being taken. When an entry was
                            // popped, the turn pointer again moves twice.
                            ConditionalUI.Instance.standStack.Pop();
                            Instance.onStand();
                            BlackJackStatics.Instance.isHitAllowed = true;
                            BlackJackStatics.Instance.isStand = true;
                            BlackJackStatics.Instance.isDouble = true;
                            ConditionalUI.Instance.showButton();
                            ConditionalUI.Instance.disableButton();
                            ConditionalUI.Instance.OnStandClick();
                            TurnChange.Instance.changeTurnPointer();
                            Debug.Log("Stand done!!");
                        }
                        TurnChange.Instance.changeTurnPointer();
                    }
                }
            }
            else if (indexOfSlot == 2)
            {
                // Spot 2 mirrors the spot 1 branch, using the second-slot keys and index 1 in
                // slotHandValue, ishit and BustPopUps.
                string[] stringArr = null;
                string[] stringArr1 = dataObj.GetUtfStringArray("secondSlotHitCard");
                string[] stringArr2 = dataObj.GetUtfStringArray("slotSecondCardPoint");
                string slotHand = stringArr2[0];
                bool[] isBustonSecondSlot = dataObj.GetBoolArray("isBustonSecondSlot");
                // isbust2 is read from [0] first; the second-hand branch overwrites it from [1].
                BlackJackStatics.Instance.isbust2 = isBustonSecondSlot[0];
                if (BlackJackStatics.Instance.isSplitting)
                {
                    if (BlackJackStatics.Instance.splitIndex == 1)
                    {
                        stringArr = stringArr1[1].Split(',');
                        // The split totals live in the shared firstSlot1 and firstSlot2 fields
                        // whichever spot is split. They hold the totals of the spot that
                        // onSplitCardSuccess set up last.
                        BlackJackStatics.Instance.firstSlot2SplitCardsvalue = stringArr2[1];
                        int a1 = int.Parse(stringArr[stringArr.Length - 1]);
                        BlackJackStatics.Instance.playerCards.Add(a1);
                        BlackJackStatics.Instance.playerIsHitting = true;
                        ConditionalUI.Instance.OnHitClick();
                        CardAnimPositions.Instance.target.transform.parent.GetChild(
                            1).GetComponentInChildren<Text>().text = BlackJackStatics.
                            Instance.firstSlot2SplitCardsvalue;
                        // Second hand's bust flag, replacing the first-hand value before the test.
                        BlackJackStatics.Instance.isbust2 = isBustonSecondSlot[1];
                        if (BlackJackStatics.Instance.isbust2)
                        {
                            CardAnimPositions.Instance.target.transform.parent.GetChild(2).gameObject.SetActive(true);
                            SplitHit();
                        }
                        else
                        {
                            // An exact 21 on this split hand stands automatically through
                            // OnStandClickSplit.
                            int test;
                            if (BlackJackStatics.Instance.splitIndex == 1)
                            {
                                if (((int.TryParse(BlackJackStatics.Instance.firstSlot2SplitCardsvalue,
                                    out test)) && (BlackJackStatics.Instance.splitIndex == 1)))
                                    if (((int.Parse(BlackJackStatics.Instance.firstSlot2SplitCardsvalue) == 21)
                                        && (BlackJackStatics.Instance.splitIndex == 1)))
                                    {
                                        ConditionalUI.Instance.OnStandClickSplit();
                                    }
                            }
                            Debug.Log("BlackJackStatics.Instance.playelast : " + BlackJackStatics.Instance.playerCards[BlackJackStatics.Instance.playerCards.Count - 1]);
                            // Second-slot permission keys, with element [1] for the second hand.
                            bool[] isHitonSecondSlot = dataObj.GetBoolArray("isHitonSecondSlot");
                            bool[] isStandonSecondSlot = dataObj.GetBoolArray("isStandonSecondSlot");
                            bool[] isSecondSplitAllowed = dataObj.GetBoolArray("isSecondSplitAllowed");
                            bool[] isSecondDoubleAllowed = dataObj.GetBoolArray("isSecondDoubleAllowed");
                            BlackJackStatics.Instance.isHitAllowed = isHitonSecondSlot[1];
                            BlackJackStatics.Instance.isStand = isStandonSecondSlot[1];
                            BlackJackStatics.Instance.isSplit = isSecondSplitAllowed[1];
                            BlackJackStatics.Instance.isDouble = isSecondDoubleAllowed[1];
                            Debug.Log("isHitAllowed : " + BlackJackStatics.Instance.isHitAllowed);
                            Debug.Log("isStandAllowed : " + BlackJackStatics.Instance.isHitAllowed);
                            Debug.Log("isSplitAllowed : " + BlackJackStatics.Instance.isSplit);
                            Debug.Log("isDoubleAllowed : " + BlackJackStatics.Instance.isDouble);
                        }
                    }
                    else if (BlackJackStatics.Instance.splitIndex == 0)
                    {
                        stringArr = stringArr1[0].Split(',');
                        BlackJackStatics.Instance.firstSlot1SplitCardsvalue = stringArr2[0];
                        int a1 = int.Parse(stringArr[stringArr.Length - 1]);
                        BlackJackStatics.Instance.playerCards.Add(a1);
                        BlackJackStatics.Instance.playerIsHitting = true;
                        ConditionalUI.Instance.OnHitClick();
                        CardAnimPositions.Instance.target.transform.parent.GetChild(
                            1).GetComponentInChildren<Text>().text = BlackJackStatics.
                            Instance.firstSlot1SplitCardsvalue;
                        // This first-hand test reuses isbust2 as read from [0] before the branch.
                        if (BlackJackStatics.Instance.isbust2)
                        {
                            CardAnimPositions.Instance.target.transform.parent.GetChild(2).gameObject.SetActive(true);
                            SplitHit();
                        }
                        else
                        {
                            int test;
                            if (BlackJackStatics.Instance.splitIndex == 0)
                            {
                                if (((int.TryParse(BlackJackStatics.Instance.firstSlot1SplitCardsvalue,
                                    out test)) && (BlackJackStatics.Instance.splitIndex == 0)))
                                    if (((int.Parse(BlackJackStatics.Instance.firstSlot1SplitCardsvalue) == 21)
                                        && (BlackJackStatics.Instance.splitIndex == 0)))
                                    {
                                        ConditionalUI.Instance.OnStandClickSplit();
                                    }
                            }
                            Debug.Log("BlackJackStatics.Instance.playelast : " + BlackJackStatics.Instance.playerCards[BlackJackStatics.Instance.playerCards.Count - 1]);
                            bool[] isHitonSecondSlot = dataObj.GetBoolArray("isHitonSecondSlot");
                            bool[] isStandonSecondSlot = dataObj.GetBoolArray("isStandonSecondSlot");
                            bool[] isSecondSplitAllowed = dataObj.GetBoolArray("isSecondSplitAllowed");
                            bool[] isSecondDoubleAllowed = dataObj.GetBoolArray("isSecondDoubleAllowed");
                            BlackJackStatics.Instance.isHitAllowed = isHitonSecondSlot[0];
                            BlackJackStatics.Instance.isStand = isStandonSecondSlot[0];
                            BlackJackStatics.Instance.isSplit = isSecondSplitAllowed[0];
                            BlackJackStatics.Instance.isDouble = isSecondDoubleAllowed[0];
                            Debug.Log("isHitAllowed : " + BlackJackStatics.Instance.isHitAllowed);
                            Debug.Log("isStandAllowed : " + BlackJackStatics.Instance.isHitAllowed);
                            Debug.Log("isSplitAllowed : " + BlackJackStatics.Instance.isSplit);
                            Debug.Log("isDoubleAllowed : " + BlackJackStatics.Instance.isDouble);
                        }
                    }
                }
                else
                {
                    // Unsplit spot 2: the card comes from the last card entry, and
                    // slotHandValue[1] takes the reply's first total.
                    stringArr = stringArr1[stringArr1.Length - 1].Split(',');
                    BlackJackStatics.Instance.slotHandValue[1] = slotHand;
                    int a1 = int.Parse(stringArr[stringArr.Length - 1]);
                    BlackJackStatics.Instance.playerCards.Add(a1);
                    BlackJackStatics.Instance.playerIsHitting = true;
                    ConditionalUI.Instance.OnHitClick();
                }
                // Same marking and split-button hiding as spot 1, at index 1.
                BlackJackStatics.Instance.ishit[1] = true;
                ConditionalUI.Instance.splitButton.SetActive(false);
                // Same unsplit-only condition as spot 1: not in split mode and at most one total.
                if (((!BlackJackStatics.Instance.isSplitting)) && (stringArr2.Length <= 1))
                {
                    if (BlackJackStatics.Instance.isbust2)
                    {
                        // Bust handling for spot 2 mirrors spot 1, including the
                        // more-than-one-entry test and the extra pointer move. No stand request is
                        // sent on this path.
                        PopUps.Instance.BustPopUps(1);
                        if (ConditionalUI.Instance.standStack.Count > 1)
                        {
                            ConditionalUI.Instance.standStack.Pop();
                            BlackJackStatics.Instance.isHitAllowed = true;
                            BlackJackStatics.Instance.isStand = true;
                            BlackJackStatics.Instance.isDouble = true;
                            ConditionalUI.Instance.showButton();
                            ConditionalUI.Instance.disableButton();
                            ConditionalUI.Instance.OnStandClick();
                            TurnChange.Instance.changeTurnPointer();
                            Debug.Log("Stand done!!");
                        }
                        TurnChange.Instance.changeTurnPointer();
                    }
                    else
                    {
                        // The allowed actions for the next decision come from element [0] of the
                        // second-slot arrays.
                        Debug.Log("BlackJackStatics.Instance.playelast : " + BlackJackStatics.Instance.playerCards[BlackJackStatics.Instance.playerCards.Count - 1]);
                        bool[] isHitonSecondSlot = dataObj.GetBoolArray("isHitonSecondSlot");
                        bool[] isStandonSecondSlot = dataObj.GetBoolArray("isStandonSecondSlot");
                        bool[] isSecondSplitAllowed = dataObj.GetBoolArray("isSecondSplitAllowed");
                        bool[] isSecondDoubleAllowed = dataObj.GetBoolArray("isSecondDoubleAllowed");
                        BlackJackStatics.Instance.isHitAllowed = isHitonSecondSlot[0];
                        BlackJackStatics.Instance.isStand = isStandonSecondSlot[0];
                        BlackJackStatics.Instance.isSplit = isSecondSplitAllowed[0];
                        BlackJackStatics.Instance.isDouble = isSecondDoubleAllowed[0];
                        Debug.Log("isHitAllowed : " + BlackJackStatics.Instance.isHitAllowed);
                        Debug.Log("isStandAllowed : " + BlackJackStatics.Instance.isHitAllowed);
                        Debug.Log("isSplitAllowed : " + BlackJackStatics.Instance.isSplit);
                        Debug.Log("isDoubleAllowed : " + BlackJackStatics.Instance.isDouble);
                    }
                    ConditionalUI.Instance.showButton();
                    ConditionalUI.Instance.disableButton();
                    int test;
                    // The exact-21 automatic stand for spot 2 needs one stack entry and sends a
                    // stand request through onStand.
                    if (((int.TryParse(BlackJackStatics.Instance.slotHandValue[1], out test))
                        && (Instance.indexOfSlot == 2)))
                        if (((int.Parse(BlackJackStatics.Instance.slotHandValue[1]) == 21)
                        && (Instance.indexOfSlot == 2)))
                    {
                        if (ConditionalUI.Instance.standStack.Count > 0)
                        {
                            ConditionalUI.Instance.standStack.Pop();
                            Instance.onStand();
                            BlackJackStatics.Instance.isHitAllowed = true;
                            BlackJackStatics.Instance.isStand = true;
                            BlackJackStatics.Instance.isDouble = true;
                            ConditionalUI.Instance.showButton();
                            ConditionalUI.Instance.disableButton();
                            ConditionalUI.Instance.OnStandClick();
                            TurnChange.Instance.changeTurnPointer();
                            Debug.Log("Stand done!!");
                        }
                        TurnChange.Instance.changeTurnPointer();
                    }
                }
            }
            else if (indexOfSlot == 3)
            {
                // Spot 3 mirrors spot 1, using the third-slot keys and index 2.
                string[] stringArr = null;
                string[] stringArr1 = dataObj.GetUtfStringArray("thirdSlotHitCard");
                string[] stringArr2 = dataObj.GetUtfStringArray("slotThirdCardPoint");
                string slotHand = stringArr2[0];
                bool[] isBustonThirdSlot = dataObj.GetBoolArray("isBustonThirdSlot");
                // isbust3 begins as the first hand's flag.
                BlackJackStatics.Instance.isbust3 = isBustonThirdSlot[0];
                if (BlackJackStatics.Instance.isSplitting)
                {
                    if (BlackJackStatics.Instance.splitIndex == 1)
                    {
                        stringArr = stringArr1[1].Split(',');
                        BlackJackStatics.Instance.firstSlot2SplitCardsvalue = stringArr2[1];
                        int a1 = int.Parse(stringArr[stringArr.Length - 1]);
                        BlackJackStatics.Instance.playerCards.Add(a1);
                        BlackJackStatics.Instance.playerIsHitting = true;
                        ConditionalUI.Instance.OnHitClick();
                        CardAnimPositions.Instance.target.transform.parent.GetChild(
                            1).GetComponentInChildren<Text>().text = BlackJackStatics.
                            Instance.firstSlot2SplitCardsvalue;
                        // The second hand's flag replaces it before the bust test.
                        BlackJackStatics.Instance.isbust3 = isBustonThirdSlot[1];
                        if (BlackJackStatics.Instance.isbust3)
                        {
                            CardAnimPositions.Instance.target.transform.parent.GetChild(2).gameObject.SetActive(true);
                            SplitHit();
                        }
                        else
                        {
                            int test;
                            if (BlackJackStatics.Instance.splitIndex == 1)
                            {
                                if (((int.TryParse(BlackJackStatics.Instance.firstSlot2SplitCardsvalue,
                                    out test)) && (BlackJackStatics.Instance.splitIndex == 1)))
                                    if (((int.Parse(BlackJackStatics.Instance.firstSlot2SplitCardsvalue) == 21)
                                        && (BlackJackStatics.Instance.splitIndex == 1)))
                                    {
                                        ConditionalUI.Instance.OnStandClickSplit();
                                    }
                            }
                            Debug.Log("BlackJackStatics.Instance.playelast : " + BlackJackStatics.Instance.playerCards[BlackJackStatics.Instance.playerCards.Count - 1]);
                            bool[] isHitonThirdSlot = dataObj.GetBoolArray("isHitonThirdSlot");
                            bool[] isStandonThirdSlot = dataObj.GetBoolArray("isStandonThirdSlot");
                            bool[] isThirdSplitAllowed = dataObj.GetBoolArray("isThirdSplitAllowed");
                            bool[] isThirdDoubleAllowed = dataObj.GetBoolArray("isThirdDoubleAllowed");
                            BlackJackStatics.Instance.isHitAllowed = isHitonThirdSlot[1];
                            BlackJackStatics.Instance.isStand = isStandonThirdSlot[1];
                            BlackJackStatics.Instance.isSplit = isThirdSplitAllowed[1];
                            BlackJackStatics.Instance.isDouble = isThirdDoubleAllowed[1];
                            Debug.Log("isHitAllowed : " + BlackJackStatics.Instance.isHitAllowed);
                            Debug.Log("isStandAllowed : " + BlackJackStatics.Instance.isHitAllowed);
                            Debug.Log("isSplitAllowed : " + BlackJackStatics.Instance.isSplit);
                            Debug.Log("isDoubleAllowed : " + BlackJackStatics.Instance.isDouble);
                        }
                    }
                    else if (BlackJackStatics.Instance.splitIndex == 0)
                    {
                        // The first hand of a split on spot 3 reads element [0] of the card and
                        // total arrays.
                        stringArr = stringArr1[0].Split(',');
                        BlackJackStatics.Instance.firstSlot1SplitCardsvalue = stringArr2[0];
                        int a1 = int.Parse(stringArr[stringArr.Length - 1]);
                        BlackJackStatics.Instance.playerCards.Add(a1);
                        BlackJackStatics.Instance.playerIsHitting = true;
                        ConditionalUI.Instance.OnHitClick();
                        CardAnimPositions.Instance.target.transform.parent.GetChild(
                            1).GetComponentInChildren<Text>().text = BlackJackStatics.
                            Instance.firstSlot1SplitCardsvalue;
                        if (BlackJackStatics.Instance.isbust3)
                        {
                            CardAnimPositions.Instance.target.transform.parent.GetChild(2).gameObject.SetActive(true);
                            SplitHit();
                        }
                        else
                        {
                            int test;
                            if (BlackJackStatics.Instance.splitIndex == 0)
                            {
                                if (((int.TryParse(BlackJackStatics.Instance.firstSlot1SplitCardsvalue,
                                    out test)) && (BlackJackStatics.Instance.splitIndex == 0)))
                                    if (((int.Parse(BlackJackStatics.Instance.firstSlot1SplitCardsvalue) == 21)
                                        && (BlackJackStatics.Instance.splitIndex == 0)))
                                    {
                                        ConditionalUI.Instance.OnStandClickSplit();
                                    }
                            }
                            Debug.Log("BlackJackStatics.Instance.playelast : " + BlackJackStatics.Instance.playerCards[BlackJackStatics.Instance.playerCards.Count - 1]);
                            bool[] isHitonThirdSlot = dataObj.GetBoolArray("isHitonThirdSlot");
                            bool[] isStandonThirdSlot = dataObj.GetBoolArray("isStandonThirdSlot");
                            bool[] isThirdSplitAllowed = dataObj.GetBoolArray("isThirdSplitAllowed");
                            bool[] isThirdDoubleAllowed = dataObj.GetBoolArray("isThirdDoubleAllowed");
                            BlackJackStatics.Instance.isHitAllowed = isHitonThirdSlot[0];
                            BlackJackStatics.Instance.isStand = isStandonThirdSlot[0];
                            BlackJackStatics.Instance.isSplit = isThirdSplitAllowed[0];
                            BlackJackStatics.Instance.isDouble = isThirdDoubleAllowed[0];
                            Debug.Log("isHitAllowed : " + BlackJackStatics.Instance.isHitAllowed);
                            Debug.Log("isStandAllowed : " + BlackJackStatics.Instance.isHitAllowed);
                            Debug.Log("isSplitAllowed : " + BlackJackStatics.Instance.isSplit);
                            Debug.Log("isDoubleAllowed : " + BlackJackStatics.Instance.isDouble);
                        }
                    }
                }
                else
                {
                    // Unsplit spot 3: slotHandValue[2] takes the first total, and the new card is
                    // the last id of the last entry.
                    stringArr = stringArr1[stringArr1.Length - 1].Split(',');
                    BlackJackStatics.Instance.slotHandValue[2] = slotHand;
                    int a1 = int.Parse(stringArr[stringArr.Length - 1]);
                    BlackJackStatics.Instance.playerCards.Add(a1);
                    BlackJackStatics.Instance.playerIsHitting = true;
                    ConditionalUI.Instance.OnHitClick();
                }
                BlackJackStatics.Instance.ishit[2] = true;
                ConditionalUI.Instance.splitButton.SetActive(false);
                // Unsplit-only follow-up for spot 3, with the same two conditions as the other
                // spots.
                if (((!BlackJackStatics.Instance.isSplitting)) && (stringArr2.Length <= 1))
                {
                    if (BlackJackStatics.Instance.isbust3)
                    {
                        PopUps.Instance.BustPopUps(2);
                        // Unlike the spot 1 and spot 2 bust paths, this one also calls onStand
                        // after popping, so a stand request is sent for the spot named by the coin
                        // target.
                        if (ConditionalUI.Instance.standStack.Count > 1)
                        {
                            ConditionalUI.Instance.standStack.Pop();
                            Instance.onStand();
                            BlackJackStatics.Instance.isHitAllowed = true;
                            BlackJackStatics.Instance.isStand = true;
                            BlackJackStatics.Instance.isDouble = true;
                            ConditionalUI.Instance.showButton();
                            ConditionalUI.Instance.disableButton();
                            ConditionalUI.Instance.OnStandClick();
                            TurnChange.Instance.changeTurnPointer();
                            Debug.Log("Stand done!!");
                        }
                        TurnChange.Instance.changeTurnPointer();
                    }
                    else
                    {
                        Debug.Log("BlackJackStatics.Instance.playelast : " + BlackJackStatics.Instance.playerCards[BlackJackStatics.Instance.playerCards.Count - 1]);
                        bool[] isHitonThirdSlot = dataObj.GetBoolArray("isHitonThirdSlot");
                        bool[] isStandonThirdSlot = dataObj.GetBoolArray("isStandonThirdSlot");
                        bool[] isThirdSplitAllowed = dataObj.GetBoolArray("isThirdSplitAllowed");
                        bool[] isThirdDoubleAllowed = dataObj.GetBoolArray("isThirdDoubleAllowed");
                        BlackJackStatics.Instance.isHitAllowed = isHitonThirdSlot[0];
                        BlackJackStatics.Instance.isStand = isStandonThirdSlot[0];
                        BlackJackStatics.Instance.isSplit = isThirdSplitAllowed[0];
                        BlackJackStatics.Instance.isDouble = isThirdDoubleAllowed[0];
                        Debug.Log("isHitAllowed : " + BlackJackStatics.Instance.isHitAllowed);
                        Debug.Log("isStandAllowed : " + BlackJackStatics.Instance.isHitAllowed);
                        Debug.Log("isSplitAllowed : " + BlackJackStatics.Instance.isSplit);
                        Debug.Log("isDoubleAllowed : " + BlackJackStatics.Instance.isDouble);
                    }
                    ConditionalUI.Instance.showButton();
                    ConditionalUI.Instance.disableButton();
                    int test;
                    // Exact-21 check on slotHandValue[2]; a single stack entry is enough for the
                    // stand sequence.
                    if (((int.TryParse(BlackJackStatics.Instance.slotHandValue[2], out test))
                        && (Instance.indexOfSlot == 3)))
                        if (((int.Parse(BlackJackStatics.Instance.slotHandValue[2]) == 21)
                        && (Instance.indexOfSlot == 3)))
                    {
                        if (ConditionalUI.Instance.standStack.Count > 0)
                        {
                            ConditionalUI.Instance.standStack.Pop();
                            Instance.onStand();
                            BlackJackStatics.Instance.isHitAllowed = true;
                            BlackJackStatics.Instance.isStand = true;
                            BlackJackStatics.Instance.isDouble = true;
                            ConditionalUI.Instance.showButton();
                            ConditionalUI.Instance.disableButton();
                            ConditionalUI.Instance.OnStandClick();
                            TurnChange.Instance.changeTurnPointer();
                            Debug.Log("Stand done!!");
                        }
                        TurnChange.Instance.changeTurnPointer();
                    }
                }
            }
            // Sets the hit spot's label size to 48 after the branch; spot 1 also had it set before
            // the branch.
            if (indexOfSlot == 1)
            {
                Slots.Instance.slotHandValue[0].resizeTextMaxSize = 48;
            }
            if (indexOfSlot == 2)
            {
                Slots.Instance.slotHandValue[1].resizeTextMaxSize = 48;
            }
            if (indexOfSlot == 3)
            {
                Slots.Instance.slotHandValue[2].resizeTextMaxSize = 48;
            }
            // These three buttons are deactivated at the end of every hit reply, after any
            // showButton call made above.
            ConditionalUI.Instance.hitButton.SetActive(false);
            ConditionalUI.Instance.standButton.SetActive(false);
            ConditionalUI.Instance.doubleButton.SetActive(false);
        }

        /*Stand*/

        void onStandSuccess(SFSObject dataObj, Sfs2X.Entities.Room room)
        {
            // Only the first total key present is examined, in the order first, second, third, and
            // its branch acts only when standSlotNumber matches that spot. Example: a reply
            // carrying both firstSlotTotalPoint and secondSlotTotalPoint, with standSlotNumber 2,
            // enters the first branch, fails the number test and stores nothing.
            if (((!dataObj.IsNull("firstSlotTotalPoint"))))
            {
                if (BlackJackStatics.Instance.standSlotNumber == 1)
                {
                    Slots.Instance.slotHandValue[0].resizeTextMaxSize = 48;
                    string[] strArr1 = dataObj.GetUtfStringArray("firstSlotTotalPoint");
                    // Two or more totals mean a split spot. SplitStand writes element [0] as the
                    // first hand and element [1] as the second onto the split pair labels, while a
                    // single total is stored as the spot's hand value.
                    if (strArr1.Length>1)
                    {
                        SplitStand(BlackJackStatics.Instance.standSlotNumber, strArr1[0], strArr1[1]);
                        // This class reads and clears splitStand21FirstSlot but does not raise it.
                        // It is cleared before OnStandClickSplit, so a later stand reply does not
                        // repeat the call.
                        if (BlackJackStatics.Instance.splitStand21FirstSlot)
                        {
                            BlackJackStatics.Instance.splitStand21FirstSlot = false;
                            ConditionalUI.Instance.OnStandClickSplit();
                        }
                    }
                    else
                    {
                        // Stored as a string, in the same slot that CardDistribution and the hit
                        // and double replies write.
                        BlackJackStatics.Instance.slotHandValue[0] = strArr1[0];
                    }
                }
            }
            else if (((!dataObj.IsNull("secondSlotTotalPoint"))))
            {
                if (BlackJackStatics.Instance.standSlotNumber == 2)
                {
                    Slots.Instance.slotHandValue[1].resizeTextMaxSize = 48;
                    string[] strArr2 = dataObj.GetUtfStringArray("secondSlotTotalPoint");
                    if (strArr2.Length>1)
                    {
                        // Same split handling for spot 2, tested against the same
                        // splitStand21FirstSlot flag.
                        SplitStand(BlackJackStatics.Instance.standSlotNumber, strArr2[0], strArr2[1]);
                        if (BlackJackStatics.Instance.splitStand21FirstSlot)
                        {
                            BlackJackStatics.Instance.splitStand21FirstSlot = false;
                            ConditionalUI.Instance.OnStandClickSplit();
                        }
                    }
                    else
                    {
                        BlackJackStatics.Instance.slotHandValue[1] = strArr2[0];
                    }
                }
            }
            else if (((!dataObj.IsNull("thirdSlotTotalPoint"))))
            {
                if (BlackJackStatics.Instance.standSlotNumber == 3)
                {
                    Slots.Instance.slotHandValue[2].resizeTextMaxSize = 48;
                    string[] strArr3 = dataObj.GetUtfStringArray("thirdSlotTotalPoint");
                    if (strArr3.Length > 1)
                    {
                        SplitStand(BlackJackStatics.Instance.standSlotNumber, strArr3[0], strArr3[1]);
                        if (BlackJackStatics.Instance.splitStand21FirstSlot)
                        {
                            BlackJackStatics.Instance.splitStand21FirstSlot = false;
                            ConditionalUI.Instance.OnStandClickSplit();
                        }
                    }
                    else
                    {
                        // Single total for spot 3.
                        BlackJackStatics.Instance.slotHandValue[2] = strArr3[0];
                    }
                }
            }
            int itemVal = dataObj.GetInt("slot1handValue");
            int itemVal2 = dataObj.GetInt("slot2handValue");
            int itemVal3 = dataObj.GetInt("slot3handValue");
            string msg = SFSExt.GetString(dataObj, "message");
            bool res = dataObj.GetBool("dbResult");
            double amt1 = dataObj.GetDouble("slot1winningAmt");
            double amt2 = dataObj.GetDouble("slot2winningAmt");
            double amt3 = dataObj.GetDouble("slot3winningAmt");
            // The buttons are refreshed for every stand reply, whichever branch above ran,
            // including when none did.
            ConditionalUI.Instance.showButton();
            ConditionalUI.Instance.disableButton();
        }

        /*Split Card*/

        IEnumerator SplitCard(string[] stringArr)
        {

            // Each entry is "a,b" for one split hand. Both parts must parse as integers, but only
            // the second id goes to playerCards, followed by OnHitClick. Example: ["10,22",
            // "10,35"] adds 22, waits two seconds, adds 35, then waits two seconds more.
            foreach (string cards in stringArr)
            {
                var split = cards.Split(',');
                int card1 = int.Parse(split[0]);
                int card2 = int.Parse(split[1]);
                BlackJackStatics.Instance.playerCards.Add(card2);
                ConditionalUI.Instance.OnHitClick();
                // The two-second gap separates the cards dealt to the two hands.
                yield return new WaitForSeconds(2f);
            }
        }
        /// <summary>
        /// Applies a confirmed split. It first takes the balance from updatedAmt, clears the queued
        /// split, turn and index lists, sets CardAnimPositions.Instance.z to 0, disables double and
        /// hides stand and hit. The branch for splitSlotNumber then retargets cards and coins to
        /// that spot, duplicates its chips, runs the split animation, stores both hand totals,
        /// deals the extra cards and doubles the spot's bet.
        /// </summary>
        void onSplitCardSuccess(SFSObject dataObj, Sfs2X.Entities.Room room)
        {
            BlackJackStatics.real_money = dataObj.GetDouble("updatedAmt");
            ConditionalUI.Instance.splitCards.Clear();
            ConditionalUI.Instance.turnChange.Clear();
            BlackJackStatics.Instance.splitIndexes.Clear();
            CardAnimPositions.Instance.z = 0;
            BlackJackStatics.Instance.isDouble = false;
            ConditionalUI.Instance.standButton.SetActive(false);
            ConditionalUI.Instance.hitButton.SetActive(false);
            Debug.Log("CardAnimPositions.Instance.split1.Length :" + CardAnimPositions.Instance.split1.Length);
            Debug.Log("CardAnimPositions.Instance.split2.Length :" + CardAnimPositions.Instance.split2.Length);
            Debug.Log("Slots.Instance.CardSlot.Length :" + Slots.Instance.CardSlot.Length);
            int[] i = dataObj.GetIntArray("cardsIndex");
            // splitSlotNumber is 1-based and picks index 0, 1 or 2 in every array below; any other
            // value runs none of the branches.
            if (BlackJackStatics.Instance.splitSlotNumber == 1)
            {
                CardAnimPositions.Instance.target = Slots.Instance.CardSlot[0];
                CoinsAnimations.Instance.target = Slots.Instance.BetSlot[0];
                foreach (GameObject coins in CoinsAnimations.Instance.betSlots[0].coinStack)
                {
                    // Each chip on the spot is cloned, moved 10 units right and 8 up, and
                    // reparented to the bet slot. The clones are tracked as this spot's split
                    // coins.
                    Vector3 coinsvalue = coins.transform.position;
                    GameObject clone = Instantiate(coins, coinsvalue, Quaternion.identity);
                    clone.transform.position = new Vector3(clone.transform.position.x + 10, clone.transform.position.y + 8, 0);
                    // SetParent with worldPositionStays false keeps the clone's local values
                    // rather than its world position, so the final placement is taken relative to
                    // the bet slot.
                    clone.transform.SetParent(Slots.Instance.BetSlot[0].transform, false);
                    // splitCoins1 is the list that SplitPush later animates and destroys for spot
                    // 1.
                    BlackJackStatics.Instance.splitCoins1.Add(clone);
                    clone.name = "coins";
                }
                Debug.Log("CardAnimPositions.Instance.split1.Length :" + CardAnimPositions.Instance.split1.Length);
                Debug.Log("CardAnimPositions.Instance.split2.Length :" + CardAnimPositions.Instance.split2.Length);
                Debug.Log("Slots.Instance.CardSlot.Length :" + Slots.Instance.CardSlot.Length);
                // Split receives the spot's card slot plus the spot's entries from split1 and
                // split2.
                CardAnimPositions.Instance.Split(Slots.Instance.CardSlot[0],
                    CardAnimPositions.Instance.split1[0], CardAnimPositions.Instance.split2[0]);
                String[] strArr1 = dataObj.GetUtfStringArray("firstSlotSplitCards");
                String[] strArr2 = dataObj.GetUtfStringArray("firstSlotSplitPoints");
                // The two split totals go into the shared firstSlot1 and firstSlot2 fields,
                // whichever spot is split. onHitSuccess updates them as each hand is hit.
                BlackJackStatics.Instance.firstSlot1SplitCardsvalue = strArr2[0];
                BlackJackStatics.Instance.firstSlot2SplitCardsvalue = strArr2[1];
                // Clears the split offer that SplitCardAuto raised for this spot.
                BlackJackStatics.Instance.split[0] = false;
                // StartCoroutine runs SplitCard up to its first wait immediately, so the first
                // split card is added and OnHitClick called before splitDone is set below. The
                // second card follows two seconds later.
                StartCoroutine(SplitCard(strArr1));
                ConditionalUI.Instance.splitButton.SetActive(false);
                // splitDone for this spot shifts which splitPair entries later spots use in
                // SplitStand, StandOnSplit, SplitWinner and SplitPush.
                BlackJackStatics.Instance.splitDone[0] = true;
                ConditionalUI.Instance.doubleButton.SetActive(false);
                // coinsTotal grows by the old bet before the bet doubles. Example: a bet of 50
                // adds 50 to coinsTotal, then betTotalAmount becomes 100; swapping the two lines
                // would add 100 instead.
                CoinsAnimations.Instance.coinsTotal += CoinsAnimations.Instance.betTotalAmount[0];
                CoinsAnimations.Instance.betTotalAmount[0] = 2 * CoinsAnimations.Instance.betTotalAmount[0];
            }
            else if (BlackJackStatics.Instance.splitSlotNumber == 2)
            {
                // Spot 2 follows the spot 1 sequence with index 1 and splitCoins2.
                CardAnimPositions.Instance.target = Slots.Instance.CardSlot[1];
                CoinsAnimations.Instance.target = Slots.Instance.BetSlot[1];
                foreach (GameObject coins in CoinsAnimations.Instance.betSlots[1].coinStack)
                {
                    Vector3 coinsvalue = coins.transform.position;
                    GameObject clone = Instantiate(coins, coinsvalue, Quaternion.identity);
                    clone.transform.position = new Vector3(clone.transform.position.x + 10, clone.transform.position.y + 8, 0);
                    clone.transform.SetParent(Slots.Instance.BetSlot[1].transform, false);
                    BlackJackStatics.Instance.splitCoins2.Add(clone);
                    clone.name = "coins";
                }
                Debug.Log("CardAnimPositions.Instance.split1.Length :" + CardAnimPositions.Instance.split1.Length);
                Debug.Log("CardAnimPositions.Instance.split2.Length :" + CardAnimPositions.Instance.split2.Length);
                Debug.Log("Slots.Instance.CardSlot.Length :" + Slots.Instance.CardSlot.Length);
                CardAnimPositions.Instance.Split(Slots.Instance.CardSlot[1],
                    CardAnimPositions.Instance.split1[1], CardAnimPositions.Instance.split2[1]);
                String[] strArr1 = dataObj.GetUtfStringArray("secondSlotSplitCards");
                String[] strArr2 = dataObj.GetUtfStringArray("secondSlotSplitPoints");
                BlackJackStatics.Instance.firstSlot1SplitCardsvalue = strArr2[0];
                BlackJackStatics.Instance.firstSlot2SplitCardsvalue = strArr2[1];
                BlackJackStatics.Instance.split[1] = false;
                ConditionalUI.Instance.splitButton.SetActive(false);
                StartCoroutine(SplitCard(strArr1));
                BlackJackStatics.Instance.splitDone[1] = true;
                // splitFirst is set for spots 2 and 3 only in this method.
                if (!BlackJackStatics.Instance.splitFirst[1])
                {
                    BlackJackStatics.Instance.splitFirst[1] = true;
                }
                ConditionalUI.Instance.doubleButton.SetActive(false);
                // Same add-then-double step for spot 2.
                CoinsAnimations.Instance.coinsTotal += CoinsAnimations.Instance.betTotalAmount[1];
                CoinsAnimations.Instance.betTotalAmount[1] = 2 * CoinsAnimations.Instance.betTotalAmount[1];
            }
            else if (BlackJackStatics.Instance.splitSlotNumber == 3)
            {
                CardAnimPositions.Instance.target = Slots.Instance.CardSlot[2];
                CoinsAnimations.Instance.target = Slots.Instance.BetSlot[2];
                // once works as a one-time switch. The first spot-3 split pops one standStack
                // entry if there is one, then clears the switch so that later spot-3 splits skip
                // the pop.
                if (BlackJackStatics.Instance.once)
                {
                    if (ConditionalUI.Instance.standStack.Count > 0)
                    {
                        ConditionalUI.Instance.standStack.Pop();
                    }
                    BlackJackStatics.Instance.once = false;
                }
                foreach (GameObject coins in CoinsAnimations.Instance.betSlots[2].coinStack)
                {
                    Vector3 coinsvalue = coins.transform.position;
                    GameObject clone = Instantiate(coins, coinsvalue, Quaternion.identity);
                    clone.transform.position = new Vector3(clone.transform.position.x + 10, clone.transform.position.y + 8, 0);
                    clone.transform.SetParent(Slots.Instance.BetSlot[2].transform, false);
                    // splitCoins3 feeds SplitPush for spot 3.
                    BlackJackStatics.Instance.splitCoins3.Add(clone);
                    clone.name = "coins";
                }
                Debug.Log("CardAnimPositions.Instance.split1.Length :" + CardAnimPositions.Instance.split1.Length);
                Debug.Log("CardAnimPositions.Instance.split2.Length :" + CardAnimPositions.Instance.split2.Length);
                Debug.Log("Slots.Instance.CardSlot.Length :" + Slots.Instance.CardSlot.Length);
                CardAnimPositions.Instance.Split(Slots.Instance.CardSlot[2],
                    CardAnimPositions.Instance.split1[2], CardAnimPositions.Instance.split2[2]);
                String[] strArr1 = dataObj.GetUtfStringArray("thirdSlotSplitCards");
                String[] strArr2 = dataObj.GetUtfStringArray("thirdSlotSplitPoints");
                BlackJackStatics.Instance.firstSlot1SplitCardsvalue = strArr2[0];
                BlackJackStatics.Instance.firstSlot2SplitCardsvalue = strArr2[1];
                // For spot 3 the coroutine starts before split[2] is cleared, so the first card
                // and its OnHitClick happen before that flag and splitDone[2] change.
                StartCoroutine(SplitCard(strArr1));
                BlackJackStatics.Instance.split[2] = false;
                ConditionalUI.Instance.splitButton.SetActive(false);
                BlackJackStatics.Instance.splitDone[2] = true;
                if (!BlackJackStatics.Instance.splitFirst[2])
                {
                    BlackJackStatics.Instance.splitFirst[2] = true;
                }
                ConditionalUI.Instance.doubleButton.SetActive(false);
                // Same add-then-double step; coinsTotal grows by the old spot-3 bet.
                CoinsAnimations.Instance.coinsTotal += CoinsAnimations.Instance.betTotalAmount[2];
                CoinsAnimations.Instance.betTotalAmount[2] = 2 * CoinsAnimations.Instance.betTotalAmount[2];
            }
        }

        /*Fail lure*/

        void onFailure(string error)
        {
            // Same routing as onDealFailure, plus a log line for errors that are not server
            // errors. Every request in this class uses it for failures, except the item list and
            // balance requests.
            if (error.ToLower().Contains("server"))
            {
                Popup.Show("NOTICE!", error, "Ok");
                return;
            }
            Toast.Show(error);
            Debug.Log("failure called!!!!!!!!!!!");
        }

        /// <summary>
        /// Dispatches server-pushed commands by name; a command name not listed in the switch falls
        /// through with no effect.
        /// </summary>
        void SFS_ExtensionResponseReceived(string cmd, SFSObject dataObj, Sfs2X.Entities.Room room)
        {
            switch (cmd)
            {
                case (AutoRespone.CardDistribution):
                    CardDistribution(dataObj);
                    break;
                case (AutoRespone.DealerBlackJack):
                    DealerBlackJack(dataObj);
                    break;
                case AutoRespone.DealerCardDistribution:
                    DealerCardDistribution(dataObj);
                    break;
                // GameCondition is consumed without calling any method, and the DealerBlackJack
                // handler above is empty, so neither command changes client state.
                case AutoRespone.GameCondition:
                    break;
                case AutoRespone.InsuranceAuto:
                    InsuranceAuto(dataObj);
                    break;
                case AutoRespone.DealerCondition:
                    DealerCondition(dataObj);
                    break;
                case AutoRespone.winner:
                    winner(dataObj);
                    break;
                case AutoRespone.PushHand:
                    PushHand(dataObj);
                    break;
                case AutoRespone.PlayerBlackJack:
                    PlayerBlackJack(dataObj);
                    break;
                case AutoRespone.SplitCardAuto:
                    SplitCardAuto(dataObj);
                    break;
                case AutoRespone.EvenMoneyAuto:
                    // EvenMoneyAuto goes to EvenMoney, which resets the even-money choices and
                    // queues the offered spots.
                    EvenMoney(dataObj);
                    break;
            }
        }

        /* Even Money */
        public void EvenMoney(SFSObject dataObj)
        {
            // Each key holds a flag array whose element [0] says whether that spot is offered even
            // money. The key strings must match the reply exactly, including the spelling of the
            // second one.
            bool[] firstSlotEvenMoneyStatus = dataObj.GetBoolArray("firstSlotEvenMoneyStatus");
            bool[] secondSlotEvenMonyStatus = dataObj.GetBoolArray("secondSlotEvenMonyStatus");
            bool[] thirdSlotEvenMoneyStatus = dataObj.GetBoolArray("thirdSlotEvenMoneyStatus");
            Debug.Log("firstSlotEvenMoneyStatus[0] : " + firstSlotEvenMoneyStatus[0]);
            Debug.Log("secondSlotEvenMonyStatus[0] : " + secondSlotEvenMonyStatus[0]);
            Debug.Log("thirdSlotEvenMoneyStatus[0] : " + thirdSlotEvenMoneyStatus[0]);
            // A fresh array replaces any earlier choices, so EvenMoneyHandler sends false for
            // every spot unless something sets a choice after this.
            BlackJackStatics.Instance.evenMoneyStatus = new bool[3];
            BlackJackStatics.Instance.evenMoneyStatus[0] = false;
            BlackJackStatics.Instance.evenMoneyStatus[1] = false;
            BlackJackStatics.Instance.evenMoneyStatus[2] = false;
            // evenMoneyAuto is rebuilt as well. C# bool arrays start all false, so only the
            // offered spots end up true.
            BlackJackStatics.Instance.evenMoneyAuto = new bool[3];
            // Offered spots are pushed in the order 3, 2, 1, so spot 1 is the last one pushed onto
            // evenMoneyStack. isEvenMoney is raised when any spot is offered and is not lowered
            // here.
            if (thirdSlotEvenMoneyStatus[0])
            {
                ConditionalUI.Instance.evenMoneyStack.Push(Slots.Instance.BetSlot[2]);
                BlackJackStatics.Instance.evenMoneyAuto[2] = true;
                BlackJackStatics.Instance.isEvenMoney = true;
                Debug.Log("BlackJackStatics.Instance.evenMoneyAuto [2] : " + BlackJackStatics.Instance.evenMoneyAuto[2]);
            }
            if (secondSlotEvenMonyStatus[0])
            {
                ConditionalUI.Instance.evenMoneyStack.Push(Slots.Instance.BetSlot[1]);
                BlackJackStatics.Instance.evenMoneyAuto[1] = true;
                BlackJackStatics.Instance.isEvenMoney = true;
                Debug.Log("BlackJackStatics.Instance.evenMoneyAuto [1] : " + BlackJackStatics.Instance.evenMoneyAuto[1]);
            }
            if (firstSlotEvenMoneyStatus[0])
            {
                ConditionalUI.Instance.evenMoneyStack.Push(Slots.Instance.BetSlot[0]);
                BlackJackStatics.Instance.evenMoneyAuto[0] = true;
                BlackJackStatics.Instance.isEvenMoney = true;
                Debug.Log("BlackJackStatics.Instance.evenMoneyAuto [0] : " + BlackJackStatics.Instance.evenMoneyAuto[0]);
            }
        }

        /// <summary>
        /// Copies element [0] of each spot's split flag into split[0], split[1] and split[2].
        /// onSplitCardSuccess clears a spot's flag once that spot's split is done.
        /// </summary>
        public void SplitCardAuto(SFSObject dataObj)
        {
            bool[] splitAuto = dataObj.GetBoolArray("splitCardOnFirstSlot");
            BlackJackStatics.Instance.split[0] = splitAuto[0];
            bool[] splitAuto1 = dataObj.GetBoolArray("splitCardOnSecondSlot");
            BlackJackStatics.Instance.split[1] = splitAuto1[0];
            bool[] splitAut2 = dataObj.GetBoolArray("splitCardOnThirdSlot");
            BlackJackStatics.Instance.split[2] = splitAut2[0];
        }

        /*Rebet*/

        public void RebetSucess(SFSObject dataObj, Sfs2X.Entities.Room room)
        {
            // playerBet holds the three earlier bets in spot order.
            double[] betArray = dataObj.GetDoubleArray("playerBet");
            Debug.Log("CoinsAnimations.Instance.betTotalAmount [0] : " + CoinsAnimations.Instance.betTotalAmount[0]);
            Debug.Log("CoinsAnimations.Instance.betTotalAmount [1] : " + CoinsAnimations.Instance.betTotalAmount[1]);
            Debug.Log("CoinsAnimations.Instance.betTotalAmount [2] : " + CoinsAnimations.Instance.betTotalAmount[2]);
            // The bets are zeroed now and restored three seconds later; coinsTotal is then
            // recomputed, rebetCoinTrue runs and onDeal sends the new deal. Example: [10, 0, 25]
            // restores those bets and sets coinsTotal to 35, and onDeal targets spot 1 first.
            CoinsAnimations.Instance.betTotalAmount[0] = 0;
            CoinsAnimations.Instance.betTotalAmount[1] = 0;
            CoinsAnimations.Instance.betTotalAmount[2] = 0;
            // The closure captures betArray, so the restored values are the ones from this reply.
            Delayed.Function(() => {
                CoinsAnimations.Instance.betTotalAmount[0] = betArray[0];
                CoinsAnimations.Instance.betTotalAmount[1] = betArray[1];
                CoinsAnimations.Instance.betTotalAmount[2] = betArray[2];
                CoinsAnimations.Instance.coinsTotal = CoinsAnimations.Instance.betTotalAmount[0] +
                CoinsAnimations.Instance.betTotalAmount[1] + CoinsAnimations.Instance.betTotalAmount[2];
                CoinsAnimations.Instance.rebetCoinTrue();
                Instance.onDeal();
            }, 3f);
            Debug.Log("rEBETsUCCESS..........");

        }

        /* PLayer Blackjack*/
        void PlayerBlackJack(SFSObject dataObj)
        {
            // Only element [0] of each spot's flag array is read.
            bool[] blackJackOnFirstSlot = dataObj.GetBoolArray("blackJackOnFirstSlot");
            bool blackJack1 = blackJackOnFirstSlot[0];
            bool[] blackJackOnSecondSlot = dataObj.GetBoolArray("blackJackOnSecondSlot");
            bool blackJack2 = blackJackOnSecondSlot[0];
            bool[] blackJackOnThirdSlot = dataObj.GetBoolArray("blackJackOnThirdSlot");
            bool blackJack3 = blackJackOnThirdSlot[0];
            // Spots with a blackjack show "BJ". winner later skips overwriting the stored total of
            // any spot whose label reads "BJ".
            if (blackJack1)
            {
                Slots.Instance.slotHandValue[0].text = "BJ";
            }
            if (blackJack2)
            {
                Slots.Instance.slotHandValue[1].text = "BJ";
            }
            if (blackJack3)
            {
                Slots.Instance.slotHandValue[2].text = "BJ";
            }
            // The delay depends on how many spots hold bets and how many flags are set. All three
            // spots bet with all three blackjacks gives 6 seconds; exactly two bet with any two
            // flags set gives 5; exactly one bet with any flag set gives 4. Example: bets on spots
            // 1 and 2 with blackjacks on both give 5 seconds, while three bets with two blackjacks
            // change nothing.
            if ((CoinsAnimations.Instance.betTotalAmount[0] > 0) && (CoinsAnimations.Instance.betTotalAmount[1] > 0) && (CoinsAnimations.Instance.betTotalAmount[2] > 0))
            {
                if (blackJack1 && blackJack2 && blackJack3)
                {
                    BlackJackStatics.Instance.allBlackJack = true;
                    // This class only ever sets allBlackJack to true.
                    timedelay = 6f;
                }
            }
            else if (((CoinsAnimations.Instance.betTotalAmount[0] > 0) && (CoinsAnimations.Instance.betTotalAmount[1] > 0)) ||
                (CoinsAnimations.Instance.betTotalAmount[1] > 0) && (CoinsAnimations.Instance.betTotalAmount[2] > 0) ||
                ((CoinsAnimations.Instance.betTotalAmount[0] > 0) && (CoinsAnimations.Instance.betTotalAmount[2] > 0)))
            {
                if (blackJack1 && blackJack2)
                {
                    BlackJackStatics.Instance.allBlackJack = true;
                    timedelay = 5f;
                }
                else if (blackJack2 && blackJack3)
                {
                    BlackJackStatics.Instance.allBlackJack = true;
                    timedelay = 5f;
                }
                else if (blackJack1 && blackJack3)
                {
                    BlackJackStatics.Instance.allBlackJack = true;
                    timedelay = 5f;
                }
            }
            else if ((CoinsAnimations.Instance.betTotalAmount[0] > 0) || (CoinsAnimations.Instance.betTotalAmount[1] > 0)
                || (CoinsAnimations.Instance.betTotalAmount[2] > 0))
            {
                if (blackJack1)
                {
                    BlackJackStatics.Instance.allBlackJack = true;
                    timedelay = 4f;
                }
                else if (blackJack2)
                {
                    BlackJackStatics.Instance.allBlackJack = true;
                    timedelay = 4f;
                }
                else if (blackJack3)
                {
                    BlackJackStatics.Instance.allBlackJack = true;
                    timedelay = 4f;
                }
            }
        }
        /*Push Hand */

        void PushHand(SFSObject dataObj)
        {
            // For each spot, a one-element array is a plain push flag stored in pushOnSlots, and
            // two or more elements mean a split spot handled by SplitPush. An empty array changes
            // neither, and the raw array is kept in splitPush1, splitPush2 or splitPush3 in every
            // case.
            bool[] push1 = dataObj.GetBoolArray("pushOnFirstSlot");
            BlackJackStatics.Instance.splitPush1 = push1;
            if (push1.Length == 1)
            {
                BlackJackStatics.Instance.pushOnSlots[0] = push1[0];
            }
            else if (push1.Length > 1)
            {
                // SplitPush reads both [0] and [1] of the array it receives.
                SplitPush(1, push1);
            }
            bool[] push2 = dataObj.GetBoolArray("pushOnSecondSlot");
            BlackJackStatics.Instance.splitPush2 = push2;
            if (push2.Length == 1)
            {
                BlackJackStatics.Instance.pushOnSlots[1] = push2[0];
            }
            else if (push2.Length > 1)
            {
                SplitPush(2, push2);
            }
            bool[] push3 = dataObj.GetBoolArray("pushOnThirdSlot");
            BlackJackStatics.Instance.splitPush3 = push3;
            if (push3.Length == 1)
            {
                BlackJackStatics.Instance.pushOnSlots[2] = push3[0];
            }
            else if (push3.Length > 1)
            {
                SplitPush(3, push3);
            }
        }
        /* Dealer Condition */
        void DealerCondition(SFSObject dataObj)
        {
             Debug.Log("inside DealerCondition.................");
            // Dealer blackjack flag for the round.
            BlackJackStatics.Instance.dealerBlackjack = dataObj.GetBool("dealerBlackJack");

            // Only the first string of dealerHandValue is used, and its comma-separated parts
            // replace dealerPoints as strings. Example: "7,17" stores "7" and "17", and "20"
            // stores "20".
            string[] dealerPoints = dataObj.GetUtfStringArray("dealerHandValue");
            var hand1 = dealerPoints[0].Split(',');
            BlackJackStatics.Instance.dealerPoints.Clear();
            Debug.Log("handvalueSplit1.Length :" + hand1.Length);
            for (int i = 0; i < hand1.Length; i++)
            {
                Debug.Log("handvalueSplit1 [i] :" + hand1[i]);
                BlackJackStatics.Instance.dealerPoints.Add(hand1[i]);
            }
            // The card list is optional. When present it replaces dealerCards and the static
            // LoadDealerCondition copy, and empty parts are skipped, so "12,40," adds 12 and 40.
            if (!dataObj.IsNull("dealerCardList"))
            {
                string[] stringArr1 = dataObj.GetUtfStringArray("dealerCardList");
                BlackJackStatics.Instance.dealerCards.Clear();
                LoadDealerCondition.dealerCards = dataObj.GetUtfStringArray("dealerCardList");
                string[] hand = null;
                hand = stringArr1[0].Split(',');
                for (int i = 0; i < hand.Length; i++)
                {
                    if (!string.IsNullOrEmpty(hand[i]))
                    {
                        Debug.Log("Adding");
                        BlackJackStatics.Instance.dealerCards.Add(int.Parse(hand[i]));
                    }
                }
                
                Debug.Log("BlackJackStatics.Instance.dealerCards : " + BlackJackStatics.Instance.dealerCards.Count);
                // The dealer card animation delay is set to 1 whenever a card list arrives.
                CardAnimPositions.Instance.delay = 1;
                Debug.Log("dealerTotalPoints : " + BlackJackStatics.Instance.dealerPoints);
                // isDealerHit counts the raw parts, empty ones included, and is true for more than
                // two. winner uses it to choose OnHitDealer2 over OnHitDealer1. Example: "12,40,7"
                // gives true and "12,40" gives false; without a card list the flag keeps its
                // previous value.
                if (hand.Length > 2)
                {
                    BlackJackStatics.Instance.isDealerHit = true;
                }
                else
                {
                    BlackJackStatics.Instance.isDealerHit = false;
                }
            }
            // The dealer bust flag is read whether or not a card list came.
            BlackJackStatics.Instance.isDealerBust = dataObj.GetBool("isDealerBust");
        }

        /*Ads Showing on winning trigger */
        IEnumerator AdsShowing()
        {
            // Waits five seconds and then shows an AdMob interstitial. winner starts this at the
            // same moment it schedules its delayed work, so with a six-second timedelay the ad
            // appears about a second before the results are applied.
            yield return new WaitForSeconds(5f);
            Debug.Log("---------------------ADMOB_SHOWING ADS ON WINNER-------------------");
            AdMob.instance.ShowInteristial();
        }

        /* Winner */
        void winner(SFSObject dataObj)
        {
            // TurnChange.Instance.NonTurnPointersWinner runs at once. Everything else waits
            // timedelay seconds, the value PlayerBlackJack left, and reads dataObj through the
            // closure.
            TurnChange.Instance.NonTurnPointersWinner();
            Delayed.Function(() =>
            {
                Debug.Log("In winner CardAnimPositions.Instance.dealerCards.Count : " + CardAnimPositions.Instance.dealerCards.Count);
                BlackJackStatics.Instance.isWinner = true;
                // Even-money amounts are copied only for spots whose evenMoneyStatus is true; the
                // other spots stay 0 in the fresh evenMoney array.
                double[] firstEvenAmt = dataObj.GetDoubleArray("firstSlotEvenMoneyAmt");
                double[] secondEvenAmt = dataObj.GetDoubleArray("secondSlotEvenMoneyAmt");
                double[] thirdEvenAmt = dataObj.GetDoubleArray("thirdSlotEvenMoneyAmt");
                BlackJackStatics.Instance.evenMoney = new double[3];
                if (BlackJackStatics.Instance.evenMoneyStatus[0] == true)
                {
                    BlackJackStatics.Instance.evenMoney[0] = firstEvenAmt[0];
                }
                if (BlackJackStatics.Instance.evenMoneyStatus[1] == true)
                {
                    BlackJackStatics.Instance.evenMoney[1] = secondEvenAmt[0];
                }
                if (BlackJackStatics.Instance.evenMoneyStatus[2] == true)
                {
                    BlackJackStatics.Instance.evenMoney[2] = thirdEvenAmt[0];
                }
                // Each spot's stored total is refreshed from the reply unless its label reads
                // "BJ", which keeps blackjack hands from being overwritten.
                if (Slots.Instance.slotHandValue[0].text != "BJ")
                {
                    string[] stringArr1 = dataObj.GetUtfStringArray("firstSlotTotalPoint");
                    BlackJackStatics.Instance.slotHandValue[0] = stringArr1[0];
                }
                if (Slots.Instance.slotHandValue[1].text != "BJ")
                {
                    string[] stringArr1 = dataObj.GetUtfStringArray("secondSlotTotalPoint");
                    BlackJackStatics.Instance.slotHandValue[1] = stringArr1[0];
                }
                if (Slots.Instance.slotHandValue[2].text != "BJ")
                {
                    string[] stringArr1 = dataObj.GetUtfStringArray("thirdSlotTotalPoint");
                    BlackJackStatics.Instance.slotHandValue[2] = stringArr1[0];
                }
                // Each spot has three cases. An empty result array means no result and 0 winnings,
                // and one element is a plain hand stored in playerWonSlot and winAmt. Two or more
                // elements mean a split spot: its arrays are kept whole and its first two amounts
                // go straight into TotalWinAmt. Example: a split spot with [20, 0] adds 20 here,
                // while an unsplit 30 is added later through winAmt.
                bool[] res1 = dataObj.GetBoolArray("playerWinOnFirstSlot");
                double[] amt1 = dataObj.GetDoubleArray("firstWinAmt");
                BlackJackStatics.Instance.isDealerWin = dataObj.GetBool("dealerWin");
                // The split result arrays are recreated as two-element defaults each round and
                // replaced only for spots that were split.
                BlackJackStatics.Instance.playerWin1Split = new bool[2];
                BlackJackStatics.Instance.playerWin2Split = new bool[2];
                BlackJackStatics.Instance.playerWin3Split = new bool[2];
                BlackJackStatics.Instance.playerWin1Amt = new double[2];
                BlackJackStatics.Instance.playerWin2Amt = new double[2];
                BlackJackStatics.Instance.playerWin3Amt = new double[2];
                if (res1.Length == 0)
                {
                    BlackJackStatics.Instance.playerWonSlot[0] = false;
                    BlackJackStatics.Instance.winAmt[0] = 0;
                }
                else if (res1.Length == 1)
                {
                    BlackJackStatics.Instance.playerWonSlot[0] = res1[0];
                    BlackJackStatics.Instance.winAmt[0] = amt1[0];
                }
                else
                {
                    BlackJackStatics.Instance.playerWin1Split = res1;
                    BlackJackStatics.Instance.playerWin1Amt = amt1;
                    CoinsAnimations.Instance.TotalWinAmt += amt1[0];
                    CoinsAnimations.Instance.TotalWinAmt += amt1[1];
                    Debug.Log("CoinsAnimations.Instance.TotalWinAmt : " + CoinsAnimations.Instance.TotalWinAmt);
                    BlackJackStatics.Instance.splitWon1 = res1;
                    BlackJackStatics.Instance.splitWonAmt1 = amt1;
                }

                // The second spot follows the same three cases, adding split amounts immediately.
                bool[] res2 = dataObj.GetBoolArray("playerWinOnSecondSlot");
                double[] amt2 = dataObj.GetDoubleArray("secondWinAmt");
                if (res2.Length == 0)
                {
                    BlackJackStatics.Instance.playerWonSlot[1] = false;
                    BlackJackStatics.Instance.winAmt[1] = 0;
                }
                else if (res2.Length == 1)
                {
                    BlackJackStatics.Instance.playerWonSlot[1] = res2[0];
                    BlackJackStatics.Instance.winAmt[1] = amt2[0];
                }
                else
                {
                    BlackJackStatics.Instance.playerWin2Split = res2;
                    BlackJackStatics.Instance.playerWin2Amt = amt2;
                    CoinsAnimations.Instance.TotalWinAmt += amt2[0];
                    CoinsAnimations.Instance.TotalWinAmt += amt2[1];
                    Debug.Log("CoinsAnimations.Instance.TotalWinAmt : " + CoinsAnimations.Instance.TotalWinAmt);
                    BlackJackStatics.Instance.splitWon2 = res2;
                    BlackJackStatics.Instance.splitWonAmt2 = amt2;
                }

                // The third spot follows the same three cases.
                bool[] res3 = dataObj.GetBoolArray("playerWinOnThirdSlot");
                double[] amt3 = dataObj.GetDoubleArray("thirdWinAmt");
                if (res3.Length == 0)
                {
                    BlackJackStatics.Instance.playerWonSlot[2] = false;
                    BlackJackStatics.Instance.winAmt[2] = 0;
                }
                else if (res3.Length == 1)
                {
                    BlackJackStatics.Instance.playerWonSlot[2] = res3[0];
                    BlackJackStatics.Instance.winAmt[2] = amt3[0];
                }
                else
                {
                    BlackJackStatics.Instance.playerWin3Split = res3;
                    BlackJackStatics.Instance.playerWin3Amt = amt3;
                    CoinsAnimations.Instance.TotalWinAmt += amt3[0];
                    CoinsAnimations.Instance.TotalWinAmt += amt3[1];
                    Debug.Log("CoinsAnimations.Instance.TotalWinAmt : " + CoinsAnimations.Instance.TotalWinAmt);
                    BlackJackStatics.Instance.splitWon3 = res3;
                    BlackJackStatics.Instance.splitWonAmt3 = amt3;
                }
                // Insurance results are optional. When present, all three statuses and amounts are
                // stored, and the three amounts are added to TotalWinAmt.
                if (!dataObj.IsNull("insuranceWinStatus"))
                {
                    bool[] insWin = dataObj.GetBoolArray("insuranceWinStatus");
                    BlackJackStatics.Instance.insuranceWon[0] = insWin[0];
                    BlackJackStatics.Instance.insuranceWon[1] = insWin[1];
                    BlackJackStatics.Instance.insuranceWon[2] = insWin[2];
                    double[] insWinAmt = dataObj.GetDoubleArray("insuranceWinAmt");
                    BlackJackStatics.Instance.insuranceWonAmt[0] = insWinAmt[0];
                    BlackJackStatics.Instance.insuranceWonAmt[1] = insWinAmt[1];
                    BlackJackStatics.Instance.insuranceWonAmt[2] = insWinAmt[2];
                    CoinsAnimations.Instance.TotalWinAmt +=
                        BlackJackStatics.Instance.insuranceWonAmt[0] +
                        BlackJackStatics.Instance.insuranceWonAmt[1] +
                        BlackJackStatics.Instance.insuranceWonAmt[2];
                }
                // The unsplit winnings of the three spots are added last. Example: winAmt values
                // of 40, 0 and 15 add 55.
                CoinsAnimations.Instance.TotalWinAmt += BlackJackStatics.Instance.winAmt[0]
                + BlackJackStatics.Instance.winAmt[1] + BlackJackStatics.Instance.winAmt[2];
                // The post-round balance from currentAmt is held in winAmtDelay rather than
                // written to real_money here.
                BlackJackStatics.Instance.winAmtDelay = dataObj.GetDouble("currentAmt");
                bool newGame = dataObj.GetBool("newGame");
                bool rebetAllowed = dataObj.GetBool("rebetAllowed");
                BlackJackStatics.Instance.newGame = newGame;
                BlackJackStatics.Instance.rebet = rebetAllowed;
                // The coin target is cleared. onHit, onStand and onSplitCard read its tag, so it
                // has to be set again, as onDeal does, before any of them runs.
                CoinsAnimations.Instance.target = null;

                // The dealer reveal starts one second later. If isDealerHit from DealerCondition
                // is true, OnHitDealer2 runs after dealerIndex is reset to 0; otherwise
                // OnHitDealer1 runs. Both lambdas set dealerTurn, distribute and again before the
                // call.
                if (BlackJackStatics.Instance.isDealerHit)
                {
                    Delayed.Function(() =>
                    {
                        CardAnimPositions.Instance.dealerIndex = 0;
                        CardAnimPositions.Instance.dealerTurn = true;
                        CardAnimPositions.Instance.distribute = true;
                        CardAnimPositions.Instance.again = true;
                        CardAnimPositions.Instance.OnHitDealer2();
                    }, 1);
                }
                else
                {
                    Delayed.Function(() =>
                    {
                        CardAnimPositions.Instance.dealerTurn = true;
                        CardAnimPositions.Instance.distribute = true;
                        CardAnimPositions.Instance.again = true;
                        CardAnimPositions.Instance.OnHitDealer1();
                    }, 1);
                }
                // newGame and rebetAllowed each hide the same seven buttons, so either flag being
                // true clears the action bar.
                if (newGame)
                {
                    ConditionalUI.Instance.dealButton.SetActive(false);
                    ConditionalUI.Instance.clearButton.SetActive(false);
                    ConditionalUI.Instance.allClearButton.SetActive(false);
                    ConditionalUI.Instance.standButton.SetActive(false);
                    ConditionalUI.Instance.hitButton.SetActive(false);
                    ConditionalUI.Instance.doubleButton.SetActive(false);
                    ConditionalUI.Instance.splitButton.SetActive(false);
                }
                if (rebetAllowed)
                {
                    ConditionalUI.Instance.dealButton.SetActive(false);
                    ConditionalUI.Instance.clearButton.SetActive(false);
                    ConditionalUI.Instance.allClearButton.SetActive(false);
                    ConditionalUI.Instance.standButton.SetActive(false);
                    ConditionalUI.Instance.hitButton.SetActive(false);
                    ConditionalUI.Instance.doubleButton.SetActive(false);
                    ConditionalUI.Instance.splitButton.SetActive(false);
                }
                Debug.Log("After winner CoinsAnimations.Instance.TotalWinAmt : " + CoinsAnimations.Instance.TotalWinAmt);
                // All four action flags are lowered last, after the button handling.
                BlackJackStatics.Instance.isHitAllowed = false;
                BlackJackStatics.Instance.isStand = false;
                BlackJackStatics.Instance.isSplit = false;
                BlackJackStatics.Instance.isDouble = false;
            }, timedelay);
            // The ad coroutine starts right away, not after timedelay.
            StartCoroutine(AdsShowing());
        }
        /// <summary>
        /// Handles the initial deal. Each player entry "a,b" adds both ids to playerCards unless
        /// either is -1; then the three totals are stored and shown, and DealFunction starts the
        /// deal animation. A total that parses and equals 21 is shown as "BJ" and stored as "0",
        /// one that does not parse is shown as sent at size 40, and any other number is stored
        /// without the label being touched here.
        /// </summary>
        void CardDistribution(SFSObject dataObj)
        {
            // Receives TryParse's output; the checks below parse the stored string again.
            int val = 0;
            string[] split;
            string[] stringArr = dataObj.GetUtfStringArray("playerCards");

            foreach (string cards in stringArr)
            {
                // Example: "14,3" adds 14 and then 3, and "-1,-1" adds nothing.
                split = cards.Split(',');
                int val1 = int.Parse(split[0]);
                int val2 = int.Parse(split[1]);
                if (val1 != -1 && val2 != -1)
                {
                    BlackJackStatics.Instance.playerCards.Add(val1);
                    BlackJackStatics.Instance.playerCards.Add(val2);
                }
            }
            // The order of these three assignments does not matter; each spot reads its own key
            // through SFSExt.GetString.
            BlackJackStatics.Instance.slotHandValue[2] = SFSExt.GetString(dataObj, "slotThirdCardPoint");
            BlackJackStatics.Instance.slotHandValue[0] = SFSExt.GetString(dataObj, "slotFirstCardPoint");
            BlackJackStatics.Instance.slotHandValue[1] = SFSExt.GetString(dataObj, "slotSecondCardPoint");
            Debug.Log("slotFirstCardPoint : " + BlackJackStatics.Instance.slotHandValue[0]);
            Debug.Log("slotSecondCardPoint : " + BlackJackStatics.Instance.slotHandValue[1]);
            Debug.Log("slotThirdCardPoint " + BlackJackStatics.Instance.slotHandValue[2]);
            foreach (int a in BlackJackStatics.Instance.playerCards)
            {
                Debug.Log("card : " + a);
            }
            // The buttons are refreshed before the 21 checks below rewrite any total.
            ConditionalUI.Instance.showButton();
            ConditionalUI.Instance.disableButton();
            if (Int32.TryParse(BlackJackStatics.Instance.slotHandValue[0], out val))
            {
                if (int.Parse(BlackJackStatics.Instance.slotHandValue[0]) == 21)
                {
                    // Storing "0" means any integer check on this spot sees 0 rather than 21 until
                    // a new total arrives. winner also skips refreshing this spot because its
                    // label reads "BJ".
                    BlackJackStatics.Instance.slotHandValue[0] = "0";
                    Slots.Instance.slotHandValue[0].text = "BJ";
                    Slots.Instance.slotHandValue[0].resizeTextMaxSize = 48;
                }
            }
            else
            {
                // A non-numeric total is shown directly, with a maximum text size of 40 instead of
                // the 48 used for "BJ".
                Slots.Instance.slotHandValue[0].text = BlackJackStatics.Instance.slotHandValue[0];
                Slots.Instance.slotHandValue[0].resizeTextMaxSize = 40;
            }
            if (Int32.TryParse(BlackJackStatics.Instance.slotHandValue[1], out val))
            {
                if (int.Parse(BlackJackStatics.Instance.slotHandValue[1]) == 21)
                {
                    BlackJackStatics.Instance.slotHandValue[1] = "0";
                    Slots.Instance.slotHandValue[1].text = "BJ";
                    Slots.Instance.slotHandValue[1].resizeTextMaxSize = 48;
                }
            }
            else
            {
                Slots.Instance.slotHandValue[1].text = BlackJackStatics.Instance.slotHandValue[1];
                Slots.Instance.slotHandValue[1].resizeTextMaxSize = 40;
            }
            if (Int32.TryParse(BlackJackStatics.Instance.slotHandValue[2], out val))
            {
                if (int.Parse(BlackJackStatics.Instance.slotHandValue[2]) == 21)
                {
                    BlackJackStatics.Instance.slotHandValue[2] = "0";
                    Slots.Instance.slotHandValue[2].text = "BJ";
                    Slots.Instance.slotHandValue[2].resizeTextMaxSize = 48;
                }
            }
            else
            {
                Slots.Instance.slotHandValue[2].text = BlackJackStatics.Instance.slotHandValue[2];
                Slots.Instance.slotHandValue[2].resizeTextMaxSize = 40;
            }
            // Called last, once playerCards and the totals are in place.
            CardAnimPositions.Instance.DealFunction();
        }
        /// <summary>
        /// Appends the first id of each "a,b" dealer entry to dealerCards without clearing the list
        /// first. Both parts must parse, but the second is not stored. Example: ["5,44"] appends 5.
        /// DealerCondition later clears and rebuilds the list when it carries a card list.
        /// </summary>
        void DealerCardDistribution(SFSObject dataObj)
        {
            string[] stringArr01 = dataObj.GetUtfStringArray("dealerCard");
            foreach (string cards in stringArr01)
            {
                var split1 = cards.Split(',');
                int dealerdCard1 = int.Parse(split1[0]);
                int dealerdCard2 = int.Parse(split1[1]);
                BlackJackStatics.Instance.dealerCards.Add(dealerdCard1);
            }
            // The integer hand value is kept here and in BlackJackStatics, while DealerCondition
            // stores its points as strings in a separate list.
            dealerHandValue = dataObj.GetInt("dealerHandValue");
            Debug.Log("dealerHandValue : " + dealerHandValue);
            BlackJackStatics.Instance.dealerHandValue = dealerHandValue;
            ConditionalUI.Instance.showButton();
            ConditionalUI.Instance.disableButton();
        }
        /// <summary>
        /// Empty handler, so a DealerBlackJack command changes nothing on the client.
        /// </summary>
        void DealerBlackJack(SFSObject dataObj)
        {
        }

        /// <summary>
        /// Reads four flags from the reply and logs them without changing any state.
        /// </summary>
        void GameCondition(SFSObject dataObj)
        {
            bool playerHit = dataObj.GetBool("playerHit");
            bool playerBust = dataObj.GetBool("playerBust");
            bool playerStand = dataObj.GetBool("playerStand");
            bool playerIsWinner = dataObj.GetBool("playerIsWinner");
            Debug.Log("playerHit : " + playerHit);
            Debug.Log("playerBust : " + playerBust);
            Debug.Log("playerStand : " + playerStand);
            Debug.Log("playerIsWinner : " + playerIsWinner);
        }
        /// <summary>
        /// Stores the insurance flag and the three per-spot insurance bets, then refreshes the
        /// buttons. The reply must carry at least three amounts, or the indexing below throws.
        /// </summary>
        void InsuranceAuto(SFSObject dataObj)
        {
            isInsurance = dataObj.GetBool("insurance");
            // The array created here is replaced by the reply's array in the next assignment.
            double[] amt = new double[3];
            // insuranceBets gets a fresh three-element array, so earlier values do not carry over.
            BlackJackStatics.Instance.insuranceBets = new double[3];
            amt = dataObj.GetDoubleArray("insuranceBets");
            Debug.Log("amt [0] : " + amt[0]);
            Debug.Log("amt [1] : " + amt[1]);
            Debug.Log("amt [2] : " + amt[2]);
            BlackJackStatics.Instance.insuranceBets[0] = amt[0];
            BlackJackStatics.Instance.insuranceBets[1] = amt[1];
            BlackJackStatics.Instance.insuranceBets[2] = amt[2];
            Debug.Log("BlackJackStatics.Instance.insuranceBets [0] : " + BlackJackStatics.Instance.insuranceBets[0]);
            Debug.Log("BlackJackStatics.Instance.insuranceBets [1] : " + BlackJackStatics.Instance.insuranceBets[1]);
            Debug.Log("BlackJackStatics.Instance.insuranceBets [2] : " + BlackJackStatics.Instance.insuranceBets[2]);
            ConditionalUI.Instance.showButton();
            ConditionalUI.Instance.disableButton();
        }

        /*Insurance*/

        void onInsuranceSuccess(SFSObject dataObj, Sfs2X.Entities.Room room)
        {
            Debug.Log("In insurance succes..............");
            // The balance comes from updatedAmt. Each permission array is read at [0] only, and
            // then the buttons are refreshed.
            BlackJackStatics.real_money = dataObj.GetDouble("updatedAmt");
            bool[] isHitAllowed = dataObj.GetBoolArray("isHitAllowed");
            bool[] isStand = dataObj.GetBoolArray("isStand");
            bool[] isSplit = dataObj.GetBoolArray("isSplit");
            bool[] isDouble = dataObj.GetBoolArray("isDouble");
            BlackJackStatics.Instance.isHitAllowed = isHitAllowed[0];
            BlackJackStatics.Instance.isStand = isStand[0];
            BlackJackStatics.Instance.isSplit = isSplit[0];
            BlackJackStatics.Instance.isDouble = isDouble[0];
            ConditionalUI.Instance.showButton();
            ConditionalUI.Instance.disableButton();
        }

        /*Double Bet */

        void onDoubleSuccess(SFSObject dataObj, Sfs2X.Entities.Room room)
        {
            // Takes the balance from updatedAmt; the branch for doubleSlotNumber (1-based) then
            // applies the double to that spot.
            BlackJackStatics.real_money = dataObj.GetDouble("updatedAmt");
            if (BlackJackStatics.Instance.doubleSlotNumber == 1)
            {
                // Chips are cloned with the same 10-by-8 offset used for splits, but all spots
                // share the doubleCoins list.
                foreach (GameObject coins in CoinsAnimations.Instance.betSlots[0].coinStack)
                {
                    Vector3 coinsvalue = coins.transform.position;
                    GameObject clone = Instantiate(coins, coinsvalue, Quaternion.identity);
                    clone.transform.position = new Vector3(clone.transform.position.x + 10, clone.transform.position.y + 8, 0);
                    clone.transform.SetParent(Slots.Instance.BetSlot[0].transform, false);
                    BlackJackStatics.Instance.doubleCoins.Add(clone);
                    clone.name = "coins";
                }
                string[] stringArr2 = dataObj.GetUtfStringArray("slotFirstCardPoint");
                string slotHand = stringArr2[0];
                // Stores the new total before the 21 test below reads it.
                BlackJackStatics.Instance.slotHandValue[0] = slotHand;
                double[] dubleAmt = dataObj.GetDoubleArray("firstSlotDoubleBet");
                // The doubled stake is taken from the reply rather than computed, unlike the split
                // path, which multiplies by 2.
                CoinsAnimations.Instance.betTotalAmount[0] = dubleAmt[0];
                string[] stringArr1 = dataObj.GetUtfStringArray("firstSlotDoubleCard");
                string[] stringArr = null;
                // The new card is the last id of the last entry, as in the unsplit hit path.
                stringArr = stringArr1[stringArr1.Length - 1].Split(',');
                int a1 = int.Parse(stringArr[stringArr.Length - 1]);
                Debug.Log("a1 : " + a1);
                BlackJackStatics.Instance.playerCards.Add(a1);
                ConditionalUI.Instance.OnHitClick();
                BlackJackStatics.Instance.isdouble[0] = true;
                ConditionalUI.Instance.splitButton.SetActive(false);
                // coinsTotal is recomputed as the sum of the three bets. Example: bets of 100
                // (after doubling 50), 0 and 20 give 120.
                CoinsAnimations.Instance.coinsTotal = CoinsAnimations.Instance.betTotalAmount[0] + CoinsAnimations.Instance.betTotalAmount[1]
                    + CoinsAnimations.Instance.betTotalAmount[2];
                bool[] isbust1 = dataObj.GetBoolArray("isBustonFirstSlot");
                BlackJackStatics.Instance.isbust1 = isbust1[0];
                // On a bust with at least one standStack entry, one entry is popped and a stand
                // request is sent through onStand before the stand click. The turn pointer moves
                // twice in that case and once otherwise.
                if (BlackJackStatics.Instance.isbust1)
                {
                    PopUps.Instance.BustPopUps(0);
                    if (ConditionalUI.Instance.standStack.Count > 0)
                    {
                        ConditionalUI.Instance.standStack.Pop();
                        Instance.onStand();
                        BlackJackStatics.Instance.isHitAllowed = true;
                        BlackJackStatics.Instance.isStand = true;
                        BlackJackStatics.Instance.isDouble = true;
                        ConditionalUI.Instance.OnStandClick();
                        TurnChange.Instance.changeTurnPointer();
                        Debug.Log("Stand done!!");
                    }
                    TurnChange.Instance.changeTurnPointer();
                }
                else
                {
                    // Not bust: the allowed actions for the next decision come from element [0].
                    bool[] isHitonFirstSlot = dataObj.GetBoolArray("isHitonFirstSlot");
                    bool[] isStandonFirstSlot = dataObj.GetBoolArray("isStandonFirstSlot");
                    bool[] isFirstSplitAllowed = dataObj.GetBoolArray("isFirstSplitAllowed");
                    bool[] isFirstDoubleAllowed = dataObj.GetBoolArray("isFirstDoubleAllowed");
                    BlackJackStatics.Instance.isHitAllowed = isHitonFirstSlot[0];
                    BlackJackStatics.Instance.isStand = isStandonFirstSlot[0];
                    BlackJackStatics.Instance.isSplit = isFirstSplitAllowed[0];
                    BlackJackStatics.Instance.isDouble = isFirstDoubleAllowed[0];
                }
                int test;
                // Automatic stand at exactly 21, using the same stack rule as the bust path;
                // doubleSlotNumber is checked again inside the condition.
                if (((int.TryParse(BlackJackStatics.Instance.slotHandValue[0], out test))
                    && (BlackJackStatics.Instance.doubleSlotNumber == 1)))
                    if (((int.Parse(BlackJackStatics.Instance.slotHandValue[0]) == 21)
                    && (BlackJackStatics.Instance.doubleSlotNumber == 1)))
                {
                    if (ConditionalUI.Instance.standStack.Count > 0)
                    {
                        ConditionalUI.Instance.standStack.Pop();
                        Instance.onStand();
                        BlackJackStatics.Instance.isHitAllowed = true;
                        BlackJackStatics.Instance.isStand = true;
                        BlackJackStatics.Instance.isDouble = true;
                        ConditionalUI.Instance.OnStandClick();
                        TurnChange.Instance.changeTurnPointer();
                        Debug.Log("Stand done!!");
                    }
                    TurnChange.Instance.changeTurnPointer();
                }
                // The buttons are refreshed at the end of the spot's branch.
                ConditionalUI.Instance.showButton();
                ConditionalUI.Instance.disableButton();
            }
            else if (BlackJackStatics.Instance.doubleSlotNumber == 2)
            {
                // Spot 2 repeats the spot 1 steps with index 1 and the second-slot keys.
                foreach (GameObject coins in CoinsAnimations.Instance.betSlots[1].coinStack)
                {
                    Vector3 coinsvalue = coins.transform.position;
                    GameObject clone = Instantiate(coins, coinsvalue, Quaternion.identity);
                    clone.transform.position = new Vector3(clone.transform.position.x + 10, clone.transform.position.y + 8, 0);
                    clone.transform.SetParent(Slots.Instance.BetSlot[1].transform, false);
                    BlackJackStatics.Instance.doubleCoins.Add(clone);
                    clone.name = "coins";
                }
                string[] stringArr2 = dataObj.GetUtfStringArray("slotSecondCardPoint");
                string slotHand = stringArr2[0];
                BlackJackStatics.Instance.slotHandValue[1] = slotHand;
                double[] dubleAmt = dataObj.GetDoubleArray("secondSlotDoubleBet");
                // The reply's amount replaces the spot's bet.
                CoinsAnimations.Instance.betTotalAmount[1] = dubleAmt[0];
                string[] stringArr1 = dataObj.GetUtfStringArray("secondSlotDoubleCard");
                string[] stringArr = null;
                stringArr = stringArr1[stringArr1.Length - 1].Split(',');
                int a1 = int.Parse(stringArr[stringArr.Length - 1]);
                Debug.Log("a2 : " + a1);
                BlackJackStatics.Instance.playerCards.Add(a1);
                ConditionalUI.Instance.OnHitClick();
                BlackJackStatics.Instance.isdouble[1] = true;
                ConditionalUI.Instance.splitButton.SetActive(false);
                // Same three-bet sum for coinsTotal.
                CoinsAnimations.Instance.coinsTotal = CoinsAnimations.Instance.betTotalAmount[0] + CoinsAnimations.Instance.betTotalAmount[1]
                    + CoinsAnimations.Instance.betTotalAmount[2];
                bool[] isbust2 = dataObj.GetBoolArray("isBustonSecondSlot");
                BlackJackStatics.Instance.isbust2 = isbust2[0];
                if (BlackJackStatics.Instance.isbust2)
                {
                    // Bust popup for index 1, then the same pop, stand and pointer sequence as
                    // spot 1.
                    PopUps.Instance.BustPopUps(1);
                    if (ConditionalUI.Instance.standStack.Count > 0)
                    {
                        ConditionalUI.Instance.standStack.Pop();
                        Instance.onStand();
                        BlackJackStatics.Instance.isHitAllowed = true;
                        BlackJackStatics.Instance.isStand = true;
                        BlackJackStatics.Instance.isDouble = true;
                        ConditionalUI.Instance.OnStandClick();
                        TurnChange.Instance.changeTurnPointer();
                        Debug.Log("Stand done!!");
                    }
                    TurnChange.Instance.changeTurnPointer();
                }
                else
                {
                    bool[] isHitonSecondSlot = dataObj.GetBoolArray("isHitonSecondSlot");
                    bool[] isStandonSecondSlot = dataObj.GetBoolArray("isStandonSecondSlot");
                    bool[] isSecondSplitAllowed = dataObj.GetBoolArray("isSecondSplitAllowed");
                    bool[] isSecondDoubleAllowed = dataObj.GetBoolArray("isSecondDoubleAllowed");
                    BlackJackStatics.Instance.isHitAllowed = isHitonSecondSlot[0];
                    BlackJackStatics.Instance.isStand = isStandonSecondSlot[0];
                    BlackJackStatics.Instance.isSplit = isSecondSplitAllowed[0];
                    BlackJackStatics.Instance.isDouble = isSecondDoubleAllowed[0];
                }
                int test;
                // Exact-21 automatic stand for spot 2.
                if (((int.TryParse(BlackJackStatics.Instance.slotHandValue[1], out test))
                    && (BlackJackStatics.Instance.doubleSlotNumber == 2)))
                    if (((int.Parse(BlackJackStatics.Instance.slotHandValue[1]) == 21)
                    && (BlackJackStatics.Instance.doubleSlotNumber == 2)))
                {
                    if (ConditionalUI.Instance.standStack.Count > 0)
                    {
                        ConditionalUI.Instance.standStack.Pop();
                        Instance.onStand();
                        BlackJackStatics.Instance.isHitAllowed = true;
                        BlackJackStatics.Instance.isStand = true;
                        BlackJackStatics.Instance.isDouble = true;
                        ConditionalUI.Instance.OnStandClick();
                        TurnChange.Instance.changeTurnPointer();
                        Debug.Log("Stand done!!");
                    }
                    TurnChange.Instance.changeTurnPointer();
                }
                ConditionalUI.Instance.showButton();
                ConditionalUI.Instance.disableButton();
            }
            else if (BlackJackStatics.Instance.doubleSlotNumber == 3)
            {
                // Spot 3 repeats the steps with index 2 and the third-slot keys.
                foreach (GameObject coins in CoinsAnimations.Instance.betSlots[2].coinStack)
                {
                    Vector3 coinsvalue = coins.transform.position;
                    GameObject clone = Instantiate(coins, coinsvalue, Quaternion.identity);
                    clone.transform.position = new Vector3(clone.transform.position.x + 10, clone.transform.position.y + 8, 0);
                    clone.transform.SetParent(Slots.Instance.BetSlot[2].transform, false);
                    BlackJackStatics.Instance.doubleCoins.Add(clone);
                    clone.name = "coins";
                }
                string[] stringArr2 = dataObj.GetUtfStringArray("slotThirdCardPoint");
                string slotHand = stringArr2[0];
                BlackJackStatics.Instance.slotHandValue[2] = slotHand;
                double[] dubleAmt = dataObj.GetDoubleArray("thirdSlotDoubleBet");
                CoinsAnimations.Instance.betTotalAmount[2] = dubleAmt[0];
                string[] stringArr1 = dataObj.GetUtfStringArray("thirdSlotDoubleCard");
                string[] stringArr = null;
                stringArr = stringArr1[stringArr1.Length - 1].Split(',');
                int a1 = int.Parse(stringArr[stringArr.Length - 1]);
                Debug.Log("a3 : " + a1);
                BlackJackStatics.Instance.playerCards.Add(a1);
                ConditionalUI.Instance.OnHitClick();
                BlackJackStatics.Instance.isdouble[2] = true;
                ConditionalUI.Instance.splitButton.SetActive(false);

                CoinsAnimations.Instance.coinsTotal = CoinsAnimations.Instance.betTotalAmount[0] + CoinsAnimations.Instance.betTotalAmount[1]
                    + CoinsAnimations.Instance.betTotalAmount[2];
                bool[] isbust3 = dataObj.GetBoolArray("isBustonThirdSlot");
                BlackJackStatics.Instance.isbust3 = isbust3[0];
                // A bust on spot 3 uses popup index 2.
                if (BlackJackStatics.Instance.isbust3)
                {
                    PopUps.Instance.BustPopUps(2);
                    if (ConditionalUI.Instance.standStack.Count > 0)
                    {
                        ConditionalUI.Instance.standStack.Pop();
                        Instance.onStand();
                        BlackJackStatics.Instance.isHitAllowed = true;
                        BlackJackStatics.Instance.isStand = true;
                        BlackJackStatics.Instance.isDouble = true;
                        ConditionalUI.Instance.OnStandClick();
                        TurnChange.Instance.changeTurnPointer();
                        Debug.Log("Stand done!!");
                    }
                    TurnChange.Instance.changeTurnPointer();
                }
                else
                {
                    bool[] isHitonThirdSlot = dataObj.GetBoolArray("isHitonThirdSlot");
                    bool[] isStandonThirdSlot = dataObj.GetBoolArray("isStandonThirdSlot");
                    bool[] isThirdSplitAllowed = dataObj.GetBoolArray("isThirdSplitAllowed");
                    bool[] isThirdDoubleAllowed = dataObj.GetBoolArray("isThirdDoubleAllowed");
                    BlackJackStatics.Instance.isHitAllowed = isHitonThirdSlot[0];
                    BlackJackStatics.Instance.isStand = isStandonThirdSlot[0];
                    BlackJackStatics.Instance.isSplit = isThirdSplitAllowed[0];
                    BlackJackStatics.Instance.isDouble = isThirdDoubleAllowed[0];
                }
                int test;
                // Exact 21 on spot 3. This path also refreshes the buttons inside the stand
                // sequence, before the refresh at the end.
                if (((int.TryParse(BlackJackStatics.Instance.slotHandValue[2], out test))
                    && (BlackJackStatics.Instance.doubleSlotNumber == 3)))
                    if (((int.Parse(BlackJackStatics.Instance.slotHandValue[2]) == 21)
                    && (BlackJackStatics.Instance.doubleSlotNumber == 3)))
                {
                    if (ConditionalUI.Instance.standStack.Count > 0)
                    {
                        ConditionalUI.Instance.standStack.Pop();
                        Instance.onStand();
                        BlackJackStatics.Instance.isHitAllowed = true;
                        BlackJackStatics.Instance.isStand = true;
                        BlackJackStatics.Instance.isDouble = true;
                        ConditionalUI.Instance.showButton();
                        ConditionalUI.Instance.disableButton();
                        ConditionalUI.Instance.OnStandClick();
                        TurnChange.Instance.changeTurnPointer();
                        Debug.Log("Stand done!!");
                    }
                    TurnChange.Instance.changeTurnPointer();
                }
                ConditionalUI.Instance.showButton();
                ConditionalUI.Instance.disableButton();
            }
        }

        /*quit application*/

        public void OnApplicationQuit()
        {
            // Unity calls this on quit. The logout is sent before the connection is closed.
            SFS.Logout();
            SFS.Disconnect();
        }

        /* Error Handling Success and Failure */

        public void ErrorHandlingSuccess(SFSObject dataObj, Sfs2X.Entities.Room room)
        {
            // Acknowledgement of an error report, which is only logged.
            Debug.Log("ErrorHandlingSuccess");
        }
        public void ErrorHandlingFail(string error)
        {
            // A failed error report is only logged as well.
            Debug.Log("ErrorHandlingFail" + error);
        }

        /// <summary>
        /// Subscribed in OnEnable. A lost connection is logged, and the scene named by
        /// GameStatics.LoginScene is loaded asynchronously.
        /// </summary>
        public void OnConnectionLost(string error)
        {
            Debug.Log("connection to server lost!");
            SceneManager.LoadSceneAsync(GameStatics.LoginScene);
        }

        /// <summary>
        /// Moves play on after a split hand busts; the split branches of onHitSuccess call it.
        /// </summary>
        private void SplitHit()
        {
            ConditionalUI.Instance.OnStandClickSplit1();
        }
        /// <summary>
        /// Shows the result of both hands of a split spot. Element [1] goes to the even-numbered
        /// splitPair entry and element [0] to the next one, each showing its win amount with a win
        /// sound or the house-wins marker. Spot 1 uses pairs 0 and 1; spot 2 uses 2 and 3 if spot 1
        /// split, else 0 and 1; spot 3 uses 4 and 5 if both earlier spots split, 2 and 3 if one
        /// did, else 0 and 1. Both arrays need two elements.
        /// </summary>
        public void StandOnSplit(int betSlot, bool[] win, double[] winAmt)
        {
            if (betSlot == 1)
            {
                if (win[1])
                {
                    CardAnimPositions.Instance.splitPair[0].WinAmt.GetComponentInChildren<Text>().text = "Winning Amt : $" + winAmt[1];
                    CardAnimPositions.Instance.splitPair[0].WinAmt.SetActive(true);
                    AudioPlayer.PlaySFX("win", 0);
                }
                else
                {
                    CardAnimPositions.Instance.splitPair[0].HouseWins.SetActive(true);
                }
                if (win[0])
                {
                    CardAnimPositions.Instance.splitPair[1].WinAmt.GetComponentInChildren<Text>().text = "Winning Amt : $" + winAmt[0];
                    CardAnimPositions.Instance.splitPair[1].WinAmt.SetActive(true);
                    AudioPlayer.PlaySFX("win", 0);
                }
                else
                {
                    CardAnimPositions.Instance.splitPair[1].HouseWins.SetActive(true);
                }
            }
            // Example: when spot 2 splits after spot 1 has split, the second hand's result goes to
            // splitPair[2] and the first hand's to splitPair[3].
            if (betSlot == 2)
            {
                if (BlackJackStatics.Instance.splitDone[0])
                {
                    if (win[1])
                    {
                        CardAnimPositions.Instance.splitPair[2].WinAmt.GetComponentInChildren<Text>().text = "Winning Amt : $" + winAmt[1];
                        CardAnimPositions.Instance.splitPair[2].WinAmt.SetActive(true);
                        AudioPlayer.PlaySFX("win", 0);
                    }
                    else
                    {
                        CardAnimPositions.Instance.splitPair[2].HouseWins.SetActive(true);
                    }
                    if (win[0])
                    {
                        CardAnimPositions.Instance.splitPair[3].WinAmt.GetComponentInChildren<Text>().text = "Winning Amt : $" + winAmt[0];
                        CardAnimPositions.Instance.splitPair[3].WinAmt.SetActive(true);
                        AudioPlayer.PlaySFX("win", 0);
                    }
                    else
                    {
                        CardAnimPositions.Instance.splitPair[3].HouseWins.SetActive(true);
                    }
                }
                else
                {
                    if (win[1])
                    {
                        CardAnimPositions.Instance.splitPair[0].WinAmt.GetComponentInChildren<Text>().text = "Winning Amt : $" + winAmt[1];
                        CardAnimPositions.Instance.splitPair[0].WinAmt.SetActive(true);
                        AudioPlayer.PlaySFX("win", 0);
                    }
                    else
                    {
                        CardAnimPositions.Instance.splitPair[0].HouseWins.SetActive(true);
                    }
                    if (win[0])
                    {
                        CardAnimPositions.Instance.splitPair[1].WinAmt.GetComponentInChildren<Text>().text = "Winning Amt : $" + winAmt[0];
                        CardAnimPositions.Instance.splitPair[1].WinAmt.SetActive(true);
                        AudioPlayer.PlaySFX("win", 0);
                    }
                    else
                    {
                        CardAnimPositions.Instance.splitPair[1].HouseWins.SetActive(true);
                    }
                }
            }
            // For spot 3 the three cases cover every combination of the first two splitDone flags.
            if (betSlot == 3)
            {
                if ((BlackJackStatics.Instance.splitDone[0]) && (BlackJackStatics.Instance.splitDone[1]))
                {
                    if (win[1])
                    {
                        CardAnimPositions.Instance.splitPair[4].WinAmt.GetComponentInChildren<Text>().text = "Winning Amt : $" + winAmt[1];
                        CardAnimPositions.Instance.splitPair[4].WinAmt.SetActive(true);
                        AudioPlayer.PlaySFX("win", 0);
                    }
                    else
                    {
                        CardAnimPositions.Instance.splitPair[4].HouseWins.SetActive(true);
                    }
                    if (win[0])
                    {
                        CardAnimPositions.Instance.splitPair[5].WinAmt.GetComponentInChildren<Text>().text = "Winning Amt : $" + winAmt[0];
                        CardAnimPositions.Instance.splitPair[5].WinAmt.SetActive(true);
                        AudioPlayer.PlaySFX("win", 0);
                    }
                    else
                    {
                        CardAnimPositions.Instance.splitPair[5].HouseWins.SetActive(true);
                    }
                }
                else if ((BlackJackStatics.Instance.splitDone[0]) || (BlackJackStatics.Instance.splitDone[1]))
                {
                    if (win[1])
                    {
                        CardAnimPositions.Instance.splitPair[2].WinAmt.GetComponentInChildren<Text>().text = "Winning Amt : $" + winAmt[1];
                        CardAnimPositions.Instance.splitPair[2].WinAmt.SetActive(true);
                        AudioPlayer.PlaySFX("win", 0);
                    }
                    else
                    {
                        CardAnimPositions.Instance.splitPair[2].HouseWins.SetActive(true);
                    }
                    if (win[0])
                    {
                        CardAnimPositions.Instance.splitPair[3].WinAmt.GetComponentInChildren<Text>().text = "Winning Amt : $" + winAmt[0];
                        CardAnimPositions.Instance.splitPair[3].WinAmt.SetActive(true);
                        AudioPlayer.PlaySFX("win", 0);
                    }
                    else
                    {
                        CardAnimPositions.Instance.splitPair[3].HouseWins.SetActive(true);
                    }
                }
                else if ((!BlackJackStatics.Instance.splitDone[0]) && (!BlackJackStatics.Instance.splitDone[1]))
                {
                    if (win[1])
                    {
                        CardAnimPositions.Instance.splitPair[0].WinAmt.GetComponentInChildren<Text>().text = "Winning Amt : $" + winAmt[1];
                        CardAnimPositions.Instance.splitPair[0].WinAmt.SetActive(true);
                        AudioPlayer.PlaySFX("win", 0);
                    }
                    else
                    {
                        CardAnimPositions.Instance.splitPair[0].HouseWins.SetActive(true);
                    }
                    if (win[0])
                    {
                        CardAnimPositions.Instance.splitPair[1].WinAmt.GetComponentInChildren<Text>().text = "Winning Amt : $" + winAmt[0];
                        CardAnimPositions.Instance.splitPair[1].WinAmt.SetActive(true);
                        AudioPlayer.PlaySFX("win", 0);
                    }
                    else
                    {
                        CardAnimPositions.Instance.splitPair[1].HouseWins.SetActive(true);
                    }
                }
            }

        }

        /// <summary>
        /// Writes the two split totals on the split pair labels with the same pair mapping as
        /// StandOnSplit: secondHand goes to the even entry and firstHand to the next.
        /// onStandSuccess passes element [0] as firstHand and element [1] as secondHand.
        /// </summary>
        public void SplitStand(int betSlot, string firstHand, string secondHand)
        {
            if (betSlot == 1)
            {
                CardAnimPositions.Instance.splitPair[0].Pointer.GetComponentInChildren<Text>().text = secondHand;
                CardAnimPositions.Instance.splitPair[1].Pointer.GetComponentInChildren<Text>().text = firstHand;
            }
            if (betSlot == 2)
            {
                if (BlackJackStatics.Instance.splitDone[0])
                {
                    CardAnimPositions.Instance.splitPair[2].Pointer.GetComponentInChildren<Text>().text = secondHand;
                    CardAnimPositions.Instance.splitPair[3].Pointer.GetComponentInChildren<Text>().text = firstHand;
                }
                else
                {
                    CardAnimPositions.Instance.splitPair[0].Pointer.GetComponentInChildren<Text>().text = secondHand;
                    CardAnimPositions.Instance.splitPair[1].Pointer.GetComponentInChildren<Text>().text = firstHand;
                }
            }
            // Example: a spot-3 split where only spot 2 split earlier writes to pairs 2 and 3.
            if (betSlot == 3)
            {
                if ((BlackJackStatics.Instance.splitDone[0]) && (BlackJackStatics.Instance.splitDone[1]))
                {
                    CardAnimPositions.Instance.splitPair[4].Pointer.GetComponentInChildren<Text>().text = secondHand;
                    CardAnimPositions.Instance.splitPair[5].Pointer.GetComponentInChildren<Text>().text = firstHand;
                }
                else if ((BlackJackStatics.Instance.splitDone[0]) || (BlackJackStatics.Instance.splitDone[1]))
                {
                    CardAnimPositions.Instance.splitPair[2].Pointer.GetComponentInChildren<Text>().text = secondHand;
                    CardAnimPositions.Instance.splitPair[3].Pointer.GetComponentInChildren<Text>().text = firstHand;
                }
                else if ((!BlackJackStatics.Instance.splitDone[0]) && (!BlackJackStatics.Instance.splitDone[1]))
                {
                    CardAnimPositions.Instance.splitPair[0].Pointer.GetComponentInChildren<Text>().text = secondHand;
                    CardAnimPositions.Instance.splitPair[1].Pointer.GetComponentInChildren<Text>().text = firstHand;
                }
            }
        }
        /// <summary>
        /// Same display and pair mapping as StandOnSplit, with the inputs logged first. In the
        /// branch where both earlier spots split, a losing first hand also plays the lose sound,
        /// which no other case here does.
        /// </summary>
        public void SplitWinner(int betSlot, bool[] win, double[] winAmt)
        {
            Debug.Log("betSlot :" + betSlot);
            Debug.Log("win[0] :" + win[0]);
            Debug.Log("win[1] :" + win[1]);
            if (betSlot == 1)
            {
                if (win[1])
                {
                    CardAnimPositions.Instance.splitPair[0].WinAmt.GetComponentInChildren<Text>().text = "Winning Amt : $" + winAmt[1];
                    CardAnimPositions.Instance.splitPair[0].WinAmt.SetActive(true);
                    AudioPlayer.PlaySFX("win", 0);
                }
                else
                {
                    CardAnimPositions.Instance.splitPair[0].HouseWins.SetActive(true);
                }
                if (win[0])
                {
                    CardAnimPositions.Instance.splitPair[1].WinAmt.GetComponentInChildren<Text>().text = "Winning Amt : $" + winAmt[0];
                    CardAnimPositions.Instance.splitPair[1].WinAmt.SetActive(true);
                    AudioPlayer.PlaySFX("win", 0);
                }
                else
                {
                    CardAnimPositions.Instance.splitPair[1].HouseWins.SetActive(true);
                }
            }
            if (betSlot == 2)
            {
                if (BlackJackStatics.Instance.splitDone[0])
                {
                    if (win[1])
                    {
                        CardAnimPositions.Instance.splitPair[2].WinAmt.GetComponentInChildren<Text>().text = "Winning Amt : $" + winAmt[1];
                        CardAnimPositions.Instance.splitPair[2].WinAmt.SetActive(true);
                        AudioPlayer.PlaySFX("win", 0);
                    }
                    else
                    {
                        CardAnimPositions.Instance.splitPair[2].HouseWins.SetActive(true);
                    }
                    if (win[0])
                    {
                        CardAnimPositions.Instance.splitPair[3].WinAmt.GetComponentInChildren<Text>().text = "Winning Amt : $" + winAmt[0];
                        CardAnimPositions.Instance.splitPair[3].WinAmt.SetActive(true);
                        AudioPlayer.PlaySFX("win", 0);
                    }
                    else
                    {
                        CardAnimPositions.Instance.splitPair[3].HouseWins.SetActive(true);
                    }
                }
                else
                {
                    if (win[1])
                    {
                        CardAnimPositions.Instance.splitPair[0].WinAmt.GetComponentInChildren<Text>().text = "Winning Amt : $" + winAmt[1];
                        CardAnimPositions.Instance.splitPair[0].WinAmt.SetActive(true);
                        AudioPlayer.PlaySFX("win", 0);
                    }
                    else
                    {
                        CardAnimPositions.Instance.splitPair[0].HouseWins.SetActive(true);
                    }
                    if (win[0])
                    {
                        CardAnimPositions.Instance.splitPair[1].WinAmt.GetComponentInChildren<Text>().text = "Winning Amt : $" + winAmt[0];
                        CardAnimPositions.Instance.splitPair[1].WinAmt.SetActive(true);
                        AudioPlayer.PlaySFX("win", 0);
                    }
                    else
                    {
                        CardAnimPositions.Instance.splitPair[1].HouseWins.SetActive(true);
                    }
                }
            }
            if (betSlot == 3)
            {
                if ((BlackJackStatics.Instance.splitDone[0]) && (BlackJackStatics.Instance.splitDone[1]))
                {
                    if (win[1])
                    {
                        CardAnimPositions.Instance.splitPair[4].WinAmt.GetComponentInChildren<Text>().text = "Winning Amt : $" + winAmt[1];
                        CardAnimPositions.Instance.splitPair[4].WinAmt.SetActive(true);
                        AudioPlayer.PlaySFX("win", 0);
                    }
                    else
                    {
                        CardAnimPositions.Instance.splitPair[4].HouseWins.SetActive(true);
                    }
                    if (win[0])
                    {
                        CardAnimPositions.Instance.splitPair[5].WinAmt.GetComponentInChildren<Text>().text = "Winning Amt : $" + winAmt[0];
                        CardAnimPositions.Instance.splitPair[5].WinAmt.SetActive(true);
                        AudioPlayer.PlaySFX("win", 0);
                    }
                    else
                    {
                        CardAnimPositions.Instance.splitPair[5].HouseWins.SetActive(true);
                        AudioPlayer.PlaySFX("lose", 0);
                    }
                }
                else if ((BlackJackStatics.Instance.splitDone[0]) || (BlackJackStatics.Instance.splitDone[1]))
                {
                    if (win[1])
                    {
                        CardAnimPositions.Instance.splitPair[2].WinAmt.GetComponentInChildren<Text>().text = "Winning Amt : $" + winAmt[1];
                        CardAnimPositions.Instance.splitPair[2].WinAmt.SetActive(true);
                        AudioPlayer.PlaySFX("win", 0);
                    }
                    else
                    {
                        CardAnimPositions.Instance.splitPair[2].HouseWins.SetActive(true);
                    }
                    if (win[0])
                    {
                        CardAnimPositions.Instance.splitPair[3].WinAmt.GetComponentInChildren<Text>().text = "Winning Amt : $" + winAmt[0];
                        CardAnimPositions.Instance.splitPair[3].WinAmt.SetActive(true);
                        AudioPlayer.PlaySFX("win", 0);
                    }
                    else
                    {
                        CardAnimPositions.Instance.splitPair[3].HouseWins.SetActive(true);
                    }
                }
                else if ((!BlackJackStatics.Instance.splitDone[0]) && (!BlackJackStatics.Instance.splitDone[1]))
                {
                    if (win[1])
                    {
                        CardAnimPositions.Instance.splitPair[0].WinAmt.GetComponentInChildren<Text>().text = "Winning Amt : $" + winAmt[1];
                        CardAnimPositions.Instance.splitPair[0].WinAmt.SetActive(true);
                        AudioPlayer.PlaySFX("win", 0);
                    }
                    else
                    {
                        CardAnimPositions.Instance.splitPair[0].HouseWins.SetActive(true);
                    }
                    if (win[0])
                    {
                        CardAnimPositions.Instance.splitPair[1].WinAmt.GetComponentInChildren<Text>().text = "Winning Amt : $" + winAmt[0];
                        CardAnimPositions.Instance.splitPair[1].WinAmt.SetActive(true);
                        AudioPlayer.PlaySFX("win", 0);
                    }
                    else
                    {
                        CardAnimPositions.Instance.splitPair[1].HouseWins.SetActive(true);
                    }
                }
            }

        }

        /// <summary>
        /// push[1] returns the original coin stack: clones fly to
        /// the matching chip prefab and are destroyed after 1.5 seconds, while the originals are
        /// hidden, not destroyed. push[0] returns the split clones the same way, and those are then
        /// destroyed. The push array needs two elements.
        /// </summary>
        public void SplitPush(int betSlot, bool[] push)
        {
            // betSlot is 1-based. betSlotIndex selects the coin stack and the bet slot, while the
            // splitPair entry for the Push marker follows the same earlier-split mapping as
            // SplitStand.
            int betSlotIndex = betSlot - 1;
            Debug.Log("Came Inside Push");
            Debug.Log("betSlot : " + betSlot);
            Debug.Log("push[0] : " + push[0]);
            Debug.Log("push[1] : " + push[1]);
            if (betSlot == 1)
            {
                if (push[1])
                {
                    CardAnimPositions.Instance.splitPair[0].Push.SetActive(true);
                    List<GameObject> temp = new List<GameObject>();
                    foreach (GameObject coins in CoinsAnimations.Instance.betSlots[betSlotIndex].coinStack)
                    {
                        Vector3 coinsvalue = coins.transform.position;
                        // Each clone is reparented to the bet slot and given the slot's anchors,
                        // so it starts from the slot's anchored position before moving.
                        GameObject clone = Instantiate(coins, coinsvalue, Quaternion.identity);
                        clone.transform.SetParent(Slots.Instance.BetSlot[betSlotIndex].transform, false);
                        clone.GetComponent<RectTransform>().anchorMin = Slots.Instance.BetSlot[betSlotIndex].GetComponent<RectTransform>().anchorMin;
                        clone.GetComponent<RectTransform>().anchorMax = Slots.Instance.BetSlot[betSlotIndex].GetComponent<RectTransform>().anchorMax;
                        temp.Add(clone);
                    }
                    Debug.Log("temp.count : " + temp.Count);
                    foreach (GameObject coins in temp)
                    {
                        Vector3 startPos = coins.transform.position;
                        // The destination is the chip prefab that CoinsAnimations matches to the
                        // clone's tag.
                        Vector3 endPos = CoinsAnimations.Instance.ReturnPrefabOnTagBasis(coins).transform.position;
                        // Each clone animates from where it sits to that prefab, using the same
                        // fixed vector and number arguments as every push animation in this
                        // method.
                        CardAnimPositions.Instance.CoinAnimations(coins, startPos, endPos, new Vector3(1f, 1f, 1f), new Vector3(0, 0, 0),
                            new Vector3(0, 0, 0), new Vector3(0, 0, 0), 1);
                    }
                    // The clones are destroyed 1.5 seconds later, after the animation has had time
                    // to run.
                    Delayed.Function(() => {
                        foreach (GameObject coins in temp)
                        {
                            Destroy(coins);
                        }
                    }, 1.5f);
                    // The originals are hidden at once, so only the moving clones stay visible.
                    foreach (GameObject coins in CoinsAnimations.Instance.betSlots[betSlotIndex].coinStack)
                    {
                        coins.SetActive(false);
                    }
                }
                if (push[0])
                {
                    CardAnimPositions.Instance.splitPair[1].Push.SetActive(true);
                    List<GameObject> temp = new List<GameObject>();
                    foreach (GameObject coins in BlackJackStatics.Instance.splitCoins1)
                    {
                        Vector3 coinsvalue = coins.transform.position;
                        GameObject clone = Instantiate(coins, coinsvalue, Quaternion.identity);
                        clone.transform.SetParent(Slots.Instance.BetSlot[betSlotIndex].transform, false);
                        clone.GetComponent<RectTransform>().anchorMin = Slots.Instance.BetSlot[betSlotIndex].GetComponent<RectTransform>().anchorMin;
                        clone.GetComponent<RectTransform>().anchorMax = Slots.Instance.BetSlot[betSlotIndex].GetComponent<RectTransform>().anchorMax;
                        temp.Add(clone);
                    }
                    Debug.Log("temp.count : " + temp.Count);
                    foreach (GameObject coins in temp)
                    {
                        Vector3 startPos = coins.transform.position;
                        Vector3 endPos = CoinsAnimations.Instance.ReturnPrefabOnTagBasis(coins).transform.position;
                        CardAnimPositions.Instance.CoinAnimations(coins, startPos, endPos, new Vector3(1f, 1f, 1f), new Vector3(0, 0, 0),
                            new Vector3(0, 0, 0), new Vector3(0, 0, 0), 1);
                    }
                    Delayed.Function(() => {
                        foreach (GameObject coins in temp)
                        {
                            Destroy(coins);
                        }
                    }, 1.5f);
                    // The split clones are destroyed right away. The moving copies made from them
                    // carry on until their own delayed destroy.
                    foreach (GameObject coins in BlackJackStatics.Instance.splitCoins1)
                    {
                        Destroy(coins);
                    }
                }
                Debug.Log("inside betSlot 1");
            }

            if (betSlot == 2)
            {
                // Spot 2 uses pairs 2 and 3 when spot 1 was split, otherwise 0 and 1, with
                // splitCoins2 as the split chips in both cases.
                if (BlackJackStatics.Instance.splitDone[0])
                { 
                    if (push[1])
                    {
                        CardAnimPositions.Instance.splitPair[2].Push.SetActive(true);
                        List<GameObject> temp = new List<GameObject>();
                        foreach (GameObject coins in CoinsAnimations.Instance.betSlots[betSlotIndex].coinStack)
                        {
                            Vector3 coinsvalue = coins.transform.position;
                            GameObject clone = Instantiate(coins, coinsvalue, Quaternion.identity);
                            clone.transform.SetParent(Slots.Instance.BetSlot[betSlotIndex].transform, false);
                            clone.GetComponent<RectTransform>().anchorMin = Slots.Instance.BetSlot[betSlotIndex].GetComponent<RectTransform>().anchorMin;
                            clone.GetComponent<RectTransform>().anchorMax = Slots.Instance.BetSlot[betSlotIndex].GetComponent<RectTransform>().anchorMax;
                            temp.Add(clone);
                        }
                        Debug.Log("temp.count : " + temp.Count);
                        foreach (GameObject coins in temp)
                        {
                            Vector3 startPos = coins.transform.position;
                            Vector3 endPos = CoinsAnimations.Instance.ReturnPrefabOnTagBasis(coins).transform.position;
                            CardAnimPositions.Instance.CoinAnimations(coins, startPos, endPos, new Vector3(1f, 1f, 1f), new Vector3(0, 0, 0),
                                new Vector3(0, 0, 0), new Vector3(0, 0, 0), 1);
                        }
                        Delayed.Function(() => {
                            foreach (GameObject coins in temp)
                            {
                                Destroy(coins);
                            }
                        }, 1.5f);
                        foreach (GameObject coins in CoinsAnimations.Instance.betSlots[betSlotIndex].coinStack)
                        {
                            coins.SetActive(false);
                        }
                    }
                    if (push[0])
                    {
                        CardAnimPositions.Instance.splitPair[3].Push.SetActive(true);
                        List<GameObject> temp = new List<GameObject>();
                        foreach (GameObject coins in BlackJackStatics.Instance.splitCoins2)
                        {
                            Vector3 coinsvalue = coins.transform.position;
                            GameObject clone = Instantiate(coins, coinsvalue, Quaternion.identity);
                            clone.transform.SetParent(Slots.Instance.BetSlot[betSlotIndex].transform, false);
                            clone.GetComponent<RectTransform>().anchorMin = Slots.Instance.BetSlot[betSlotIndex].GetComponent<RectTransform>().anchorMin;
                            clone.GetComponent<RectTransform>().anchorMax = Slots.Instance.BetSlot[betSlotIndex].GetComponent<RectTransform>().anchorMax;
                            temp.Add(clone);
                        }
                        Debug.Log("temp.count : " + temp.Count);
                        foreach (GameObject coins in temp)
                        {
                            Vector3 startPos = coins.transform.position;
                            Vector3 endPos = CoinsAnimations.Instance.ReturnPrefabOnTagBasis(coins).transform.position;
                            CardAnimPositions.Instance.CoinAnimations(coins, startPos, endPos, new Vector3(1f, 1f, 1f), new Vector3(0, 0, 0),
                                new Vector3(0, 0, 0), new Vector3(0, 0, 0), 1);
                        }
                        Delayed.Function(() => {
                            foreach (GameObject coins in temp)
                            {
                                Destroy(coins);
                            }
                        }, 1.5f);
                        foreach (GameObject coins in BlackJackStatics.Instance.splitCoins2)
                        {
                            Destroy(coins);
                        }
                    }
                }
                else
                {
                    if (push[1])
                    {
                        CardAnimPositions.Instance.splitPair[0].Push.SetActive(true);
                        List<GameObject> temp = new List<GameObject>();
                        foreach (GameObject coins in CoinsAnimations.Instance.betSlots[betSlotIndex].coinStack)
                        {
                            Vector3 coinsvalue = coins.transform.position;
                            GameObject clone = Instantiate(coins, coinsvalue, Quaternion.identity);
                            clone.transform.SetParent(Slots.Instance.BetSlot[betSlotIndex].transform, false);
                            clone.GetComponent<RectTransform>().anchorMin = Slots.Instance.BetSlot[betSlotIndex].GetComponent<RectTransform>().anchorMin;
                            clone.GetComponent<RectTransform>().anchorMax = Slots.Instance.BetSlot[betSlotIndex].GetComponent<RectTransform>().anchorMax;
                            temp.Add(clone);
                        }
                        Debug.Log("temp.count : " + temp.Count);
                        foreach (GameObject coins in temp)
                        {
                            Vector3 startPos = coins.transform.position;
                            Vector3 endPos = CoinsAnimations.Instance.ReturnPrefabOnTagBasis(coins).transform.position;
                            CardAnimPositions.Instance.CoinAnimations(coins, startPos, endPos, new Vector3(1f, 1f, 1f), new Vector3(0, 0, 0),
                                new Vector3(0, 0, 0), new Vector3(0, 0, 0), 1);
                        }
                        Delayed.Function(() => {
                            foreach (GameObject coins in temp)
                            {
                                Destroy(coins);
                            }
                        }, 1.5f);
                        foreach (GameObject coins in CoinsAnimations.Instance.betSlots[betSlotIndex].coinStack)
                        {
                            coins.SetActive(false);
                        }
                    }
                    if (push[0])
                    {
                        CardAnimPositions.Instance.splitPair[1].Push.SetActive(true);
                        List<GameObject> temp = new List<GameObject>();
                        foreach (GameObject coins in BlackJackStatics.Instance.splitCoins2)
                        {
                            Vector3 coinsvalue = coins.transform.position;
                            GameObject clone = Instantiate(coins, coinsvalue, Quaternion.identity);
                            clone.transform.SetParent(Slots.Instance.BetSlot[betSlotIndex].transform, false);
                            clone.GetComponent<RectTransform>().anchorMin = Slots.Instance.BetSlot[betSlotIndex].GetComponent<RectTransform>().anchorMin;
                            clone.GetComponent<RectTransform>().anchorMax = Slots.Instance.BetSlot[betSlotIndex].GetComponent<RectTransform>().anchorMax;
                            temp.Add(clone);
                        }
                        Debug.Log("temp.count : " + temp.Count);
                        foreach (GameObject coins in temp)
                        {
                            Vector3 startPos = coins.transform.position;
                            Vector3 endPos = CoinsAnimations.Instance.ReturnPrefabOnTagBasis(coins).transform.position;
                            CardAnimPositions.Instance.CoinAnimations(coins, startPos, endPos, new Vector3(1f, 1f, 1f), new Vector3(0, 0, 0),
                                new Vector3(0, 0, 0), new Vector3(0, 0, 0), 1);
                        }
                        Delayed.Function(() =>
                        {
                            foreach (GameObject coins in temp)
                            {
                                Destroy(coins);
                            }
                        }, 1.5f);
                        foreach (GameObject coins in BlackJackStatics.Instance.splitCoins2)
                        {
                            Destroy(coins);
                        }
                    }
                    Debug.Log("inside betSlot 2");
                }
            }

            if (betSlot == 3)
            {
                // Spot 3 picks pairs 4 and 5, 2 and 3, or 0 and 1 according to how many of the
                // first two spots split, and splitCoins3 supplies the split chips in each case.
                if ((BlackJackStatics.Instance.splitDone[0]) && (BlackJackStatics.Instance.splitDone[1]))
                {
                    if (push[1])
                    {
                        CardAnimPositions.Instance.splitPair[4].Push.SetActive(true);
                        List<GameObject> temp = new List<GameObject>();
                        foreach (GameObject coins in CoinsAnimations.Instance.betSlots[betSlotIndex].coinStack)
                        {
                            Vector3 coinsvalue = coins.transform.position;
                            GameObject clone = Instantiate(coins, coinsvalue, Quaternion.identity);
                            clone.transform.SetParent(Slots.Instance.BetSlot[betSlotIndex].transform, false);
                            clone.GetComponent<RectTransform>().anchorMin = Slots.Instance.BetSlot[betSlotIndex].GetComponent<RectTransform>().anchorMin;
                            clone.GetComponent<RectTransform>().anchorMax = Slots.Instance.BetSlot[betSlotIndex].GetComponent<RectTransform>().anchorMax;
                            temp.Add(clone);
                        }
                        Debug.Log("temp.count : " + temp.Count);
                        foreach (GameObject coins in temp)
                        {
                            Vector3 startPos = coins.transform.position;
                            Vector3 endPos = CoinsAnimations.Instance.ReturnPrefabOnTagBasis(coins).transform.position;
                            CardAnimPositions.Instance.CoinAnimations(coins, startPos, endPos, new Vector3(1f, 1f, 1f), new Vector3(0, 0, 0),
                                new Vector3(0, 0, 0), new Vector3(0, 0, 0), 1);
                        }
                        Delayed.Function(() => {
                            foreach (GameObject coins in temp)
                            {
                                Destroy(coins);
                            }
                        }, 1.5f);
                        foreach (GameObject coins in CoinsAnimations.Instance.betSlots[betSlotIndex].coinStack)
                        {
                            coins.SetActive(false);
                        }
                    }
                    if (push[0])
                    {
                        CardAnimPositions.Instance.splitPair[5].Push.SetActive(true);
                        List<GameObject> temp = new List<GameObject>();
                        foreach (GameObject coins in BlackJackStatics.Instance.splitCoins3)
                        {
                            Vector3 coinsvalue = coins.transform.position;
                            GameObject clone = Instantiate(coins, coinsvalue, Quaternion.identity);
                            clone.transform.SetParent(Slots.Instance.BetSlot[betSlotIndex].transform, false);
                            clone.GetComponent<RectTransform>().anchorMin = Slots.Instance.BetSlot[betSlotIndex].GetComponent<RectTransform>().anchorMin;
                            clone.GetComponent<RectTransform>().anchorMax = Slots.Instance.BetSlot[betSlotIndex].GetComponent<RectTransform>().anchorMax;
                            temp.Add(clone);
                        }
                        Debug.Log("temp.count : " + temp.Count);
                        foreach (GameObject coins in temp)
                        {
                            Vector3 startPos = coins.transform.position;
                            Vector3 endPos = CoinsAnimations.Instance.ReturnPrefabOnTagBasis(coins).transform.position;
                            CardAnimPositions.Instance.CoinAnimations(coins, startPos, endPos, new Vector3(1f, 1f, 1f), new Vector3(0, 0, 0),
                                new Vector3(0, 0, 0), new Vector3(0, 0, 0), 1);
                        }
                        Delayed.Function(() =>
                        {
                            foreach (GameObject coins in temp)
                            {
                                Destroy(coins);
                            }
                        }, 1.5f);
                        foreach (GameObject coins in BlackJackStatics.Instance.splitCoins3)
                        {
                            Destroy(coins);
                        }
                    }
                    Debug.Log("split done on earlier 2 slot");
                }
                else if ((BlackJackStatics.Instance.splitDone[0]) || (BlackJackStatics.Instance.splitDone[1]))
                {
                    if (push[1])
                    {
                        CardAnimPositions.Instance.splitPair[2].Push.SetActive(true);
                        List<GameObject> temp = new List<GameObject>();
                        foreach (GameObject coins in CoinsAnimations.Instance.betSlots[betSlotIndex].coinStack)
                        {
                            Vector3 coinsvalue = coins.transform.position;
                            GameObject clone = Instantiate(coins, coinsvalue, Quaternion.identity);
                            clone.transform.SetParent(Slots.Instance.BetSlot[betSlotIndex].transform, false);
                            clone.GetComponent<RectTransform>().anchorMin = Slots.Instance.BetSlot[betSlotIndex].GetComponent<RectTransform>().anchorMin;
                            clone.GetComponent<RectTransform>().anchorMax = Slots.Instance.BetSlot[betSlotIndex].GetComponent<RectTransform>().anchorMax;
                            temp.Add(clone);
                        }
                        Debug.Log("temp.count : " + temp.Count);
                        foreach (GameObject coins in temp)
                        {
                            Vector3 startPos = coins.transform.position;
                            Vector3 endPos = CoinsAnimations.Instance.ReturnPrefabOnTagBasis(coins).transform.position;
                            CardAnimPositions.Instance.CoinAnimations(coins, startPos, endPos, new Vector3(1f, 1f, 1f), new Vector3(0, 0, 0),
                                new Vector3(0, 0, 0), new Vector3(0, 0, 0), 1);
                        }
                        Delayed.Function(() => {
                            foreach (GameObject coins in temp)
                            {
                                Destroy(coins);
                            }
                        }, 1.5f);
                        foreach (GameObject coins in CoinsAnimations.Instance.betSlots[betSlotIndex].coinStack)
                        {
                            coins.SetActive(false);
                        }
                    }
                    if (push[0])
                    {
                        CardAnimPositions.Instance.splitPair[3].Push.SetActive(true);
                        List<GameObject> temp = new List<GameObject>();
                        foreach (GameObject coins in BlackJackStatics.Instance.splitCoins3)
                        {
                            Vector3 coinsvalue = coins.transform.position;
                            GameObject clone = Instantiate(coins, coinsvalue, Quaternion.identity);
                            clone.transform.SetParent(Slots.Instance.BetSlot[betSlotIndex].transform, false);
                            clone.GetComponent<RectTransform>().anchorMin = Slots.Instance.BetSlot[betSlotIndex].GetComponent<RectTransform>().anchorMin;
                            clone.GetComponent<RectTransform>().anchorMax = Slots.Instance.BetSlot[betSlotIndex].GetComponent<RectTransform>().anchorMax;
                            temp.Add(clone);
                        }
                        Debug.Log("temp.count : " + temp.Count);
                        foreach (GameObject coins in temp)
                        {
                            Vector3 startPos = coins.transform.position;
                            Vector3 endPos = CoinsAnimations.Instance.ReturnPrefabOnTagBasis(coins).transform.position;
                            CardAnimPositions.Instance.CoinAnimations(coins, startPos, endPos, new Vector3(1f, 1f, 1f), new Vector3(0, 0, 0),
                                new Vector3(0, 0, 0), new Vector3(0, 0, 0), 1);
                        }
                        Delayed.Function(() => {
                            foreach (GameObject coins in temp)
                            {
                                Destroy(coins);
                            }
                        }, 1.5f);
                        foreach (GameObject coins in BlackJackStatics.Instance.splitCoins3)
                        {
                            Destroy(coins);
                        }
                    }
                    Debug.Log("split done on earlier 1 slot");
                }
                else if ((!BlackJackStatics.Instance.splitDone[0]) && (!BlackJackStatics.Instance.splitDone[1]))
                {
                    if (push[1])
                    {
                        CardAnimPositions.Instance.splitPair[0].Push.SetActive(true);
                        List<GameObject> temp = new List<GameObject>();
                        foreach (GameObject coins in CoinsAnimations.Instance.betSlots[betSlotIndex].coinStack)
                        {
                            Vector3 coinsvalue = coins.transform.position;
                            GameObject clone = Instantiate(coins, coinsvalue, Quaternion.identity);
                            clone.transform.SetParent(Slots.Instance.BetSlot[betSlotIndex].transform, false);
                            clone.GetComponent<RectTransform>().anchorMin = Slots.Instance.BetSlot[betSlotIndex].GetComponent<RectTransform>().anchorMin;
                            clone.GetComponent<RectTransform>().anchorMax = Slots.Instance.BetSlot[betSlotIndex].GetComponent<RectTransform>().anchorMax;
                            temp.Add(clone);
                        }
                        Debug.Log("temp.count : " + temp.Count);
                        foreach (GameObject coins in temp)
                        {
                            Vector3 startPos = coins.transform.position;
                            Vector3 endPos = CoinsAnimations.Instance.ReturnPrefabOnTagBasis(coins).transform.position;
                            CardAnimPositions.Instance.CoinAnimations(coins, startPos, endPos, new Vector3(1f, 1f, 1f), new Vector3(0, 0, 0),
                                new Vector3(0, 0, 0), new Vector3(0, 0, 0), 1);
                        }
                        Delayed.Function(() => {
                            foreach (GameObject coins in temp)
                            {
                                Destroy(coins);
                            }
                        }, 1.5f);
                        foreach (GameObject coins in CoinsAnimations.Instance.betSlots[betSlotIndex].coinStack)
                        {
                            coins.SetActive(false);
                        }
                    }
                    if (push[0])
                    {
                        CardAnimPositions.Instance.splitPair[1].Push.SetActive(true);
                        List<GameObject> temp = new List<GameObject>();
                        foreach (GameObject coins in BlackJackStatics.Instance.splitCoins3)
                        {
                            Vector3 coinsvalue = coins.transform.position;
                            GameObject clone = Instantiate(coins, coinsvalue, Quaternion.identity);
                            clone.transform.SetParent(Slots.Instance.BetSlot[betSlotIndex].transform, false);
                            clone.GetComponent<RectTransform>().anchorMin = Slots.Instance.BetSlot[betSlotIndex].GetComponent<RectTransform>().anchorMin;
                            clone.GetComponent<RectTransform>().anchorMax = Slots.Instance.BetSlot[betSlotIndex].GetComponent<RectTransform>().anchorMax;
                            temp.Add(clone);
                        }
                        Debug.Log("temp.count : " + temp.Count);
                        foreach (GameObject coins in temp)
                        {
                            Vector3 startPos = coins.transform.position;
                            Vector3 endPos = CoinsAnimations.Instance.ReturnPrefabOnTagBasis(coins).transform.position;
                            CardAnimPositions.Instance.CoinAnimations(coins, startPos, endPos, new Vector3(1f, 1f, 1f), new Vector3(0, 0, 0),
                                new Vector3(0, 0, 0), new Vector3(0, 0, 0), 1);
                        }
                        Delayed.Function(() =>
                        {
                            foreach (GameObject coins in temp)
                            {
                                Destroy(coins);
                            }
                        }, 1.5f);
                        foreach (GameObject coins in BlackJackStatics.Instance.splitCoins3)
                        {
                            Destroy(coins);
                        }
                    }
                    Debug.Log("split not done on earlier slots");
                }
                Debug.Log("inside betSlot 3");
            }
        }

        /// <summary>
        /// Shows results inside a spot's split holder. For child i, a win writes the amount into
        /// the text under the third child of its first child, and a loss activates that first
        /// child's fourth child. won and winAmt need an entry for every child, and a betSlot
        /// outside 1 to 3 leaves obj null, which throws when the loop reads its transform.
        /// </summary>
        public void SplitSlotWin(bool[] won, double[] winAmt, bool[] push, int betSlot)
        {
            GameObject obj;
            if (betSlot == 1)
            {
                obj = CardAnimPositions.Instance.splitHolders[0];
            }
            else if (betSlot == 2)
            {
                obj = CardAnimPositions.Instance.splitHolders[1];
            }
            else if (betSlot == 3)
            {
                obj = CardAnimPositions.Instance.splitHolders[2];
            }
            else
            {
                obj = null;
            }
            // The holder's child count drives the loop, not the length of the arrays.
            for (int i = 0; i < obj.transform.childCount; i++)
            {
                if (won[i])
                {
                    obj.transform.GetChild(i).GetChild(0).GetChild(2).GetComponentInChildren<Text>().text = "Win Amount : " + winAmt[i];
                }
                else
                {
                    obj.transform.GetChild(i).GetChild(0).GetChild(3).gameObject.SetActive(true);
                }
            }
        }
    }
}
