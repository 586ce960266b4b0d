/*
 * Animates the cards of a blackjack table and schedules the on-screen steps of each round. Cards
 * are cloned at the deck position, parented under a slot's layout group, and moved there by
 * position, scale and rotation tweens. DealCards_Initially builds the opening deal as a chain of
 * Delayed.Function calls whose times pile up in the shared delay field. The shared flags
 * distribute, playerTurn, dealerTurn and faceUp, together with playerIndex and dealerIndex, decide
 * which card value cardChangeFront shows when a card turns face up. Split builds the two hands of
 * a split, DistributeCard deals into them over two turns, and OnHitDealer1/OnHitDealer2 reveal the
 * dealer's hand and then play the insurance, even-money and result popups. FinishcardGame sends
 * every card back to the discard position, destroys it and clears the lists for the next round.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CardManager = BaccaratTimer.CardsHandler;

namespace BlackJack
{
	/// <summary>
	/// Acts as a scene singleton. Other scripts, and several methods here, reach it through
	/// Instance instead of through a reference.
	/// </summary>
	public class CardAnimPositions : MonoBehaviour {

		/// <summary>
		/// Cache for Instance. It stays null until the first Instance read finds the component in
		/// the scene.
		/// </summary>
		private static CardAnimPositions instance;
		public GameObject dealersSlot;
		public GameObject playerSlot_Left;				// Denotes the Slot where the Animation should take place.
		public GameObject playerSlot_Middle;
		public GameObject playerSlot_Right;
		public Transform startcardPos; 					// Denotes the DealersDeck.
		public GameObject CardGameObject; 				// The Prefab of the Card.
		public Sprite cardFrontSprite;					// The CardFront from the deck.
		public Sprite cardbackSprite;					// The CardBack from the deck.
		public List<GameObject> cardsList = new List<GameObject>(); 	// To store the card being distributed.
		/// <summary>
		/// Runs in parallel with cardsList: entry i is the slot GameObject that card i was dealt
		/// to. Sendcards_BackToDeck starts card i's return trip from cardsstartpos[i], so every
		/// deal path adds to both lists together.
		/// </summary>
		List<GameObject> cardsstartpos = new List<GameObject>();
		public Vector3 startScaleForCard; 				// The initial starting point scale of the prefab.
		public Vector3 endScaleForCard;					// The last point scale of the prefab.
		public Vector3 startRotationForCard;			// The statring point rotation of the prefab.
		public Vector3 endRotationForCard;				// The last point rotation of the prefab.
		public GameObject finishCardPos;				// Deck position where the card dissapear.
		/// <summary>
		/// These four counters are incremented by AdjustSpace_DynamicallyInSlots. They are zeroed
		/// in Start and by resetcardAnim, which is what lets each new round start with default
		/// spacing.
		/// </summary>
		int dealersSlot_Elements;						// Keeps track of the child count for DealersSlot.
		int playerSlot_Left_Elements;					// Keeps track of the child count for PlayerSlot_Left.
		int playerSlot_Middle_Elements;					// Keeps track of the child count for PlayerSlot_Middle.
		int playerSlot_Right_Elements;					// Keeps track of the child count for PlayerSlot_Right.
		/// <summary>
		/// Spawn point for every new card. It is read from startcardPos by setStartTransform, but
		/// Sendcards_BackToDeck overwrites it with slot positions. DealCards_Initially therefore
		/// refreshes it before its first card goes out.
		/// </summary>
		Vector3 startTransform;							// For the positionTransform Animation starting coordinates.
		public Vector3 endTransform;					// For the positionTransform Animation ending coordinates.
		public GameObject target;						// Slot
		public GameObject tar;
		List<GameObject> playerCardsList = new List<GameObject>();		// Stores the cards of the player.
		List<GameObject> playerCardsStartPos = new List<GameObject>(); 	// Contains the Slot from which the card is released.
		List<GameObject> dealerCardsList = new List<GameObject>();
		List<GameObject> dealerCardsStartPos = new List<GameObject>();
		/// <summary>
		/// While true, CardAnimations does not schedule the automatic flip, so a card dealt in that
		/// window keeps its back sprite. The dealer's second opening card lands in that window, and
		/// OnHitDealer1/OnHitDealer2 flip it later through dealerCards[1].
		/// </summary>
		bool faceUp;
		/// <summary>
		/// Read position in BlackJackStatics.playerCards during the opening deal. cardChangeFront
		/// uses it for each flipped player card and then advances it by one.
		/// </summary>
		public int playerIndex;							// Denotes the turn of the player using number.
		/// <summary>
		/// Read position in BlackJackStatics.dealerCards. During the opening deal it only advances
		/// from 0 to 1. OnHitDealer1/OnHitDealer2 set it to 1 to reveal the second card, and
		/// cardDistribute sets it to each later card's index.
		/// </summary>
		public int dealerIndex;							// Keeps track of the dealer's card.
		public bool playerTurn = true;					// Keeps track of players turn.
		public bool dealerTurn;							// Keeps track of dealer's turn.
		/// <summary>
		/// Walks CoinsAnimations.betTotalAmount in step with the opening-deal loop over the player
		/// card slots, and is reset to 0 afterwards.
		/// </summary>
		public int index;								// To control the number of card distributed.
		/// <summary>
		/// True while the opening deal runs. cardChangeFront uses it to tell dealt cards (values
		/// taken by index) from later hits (value taken from the end of playerCards).
		/// </summary>
		public bool distribute;
		/// <summary>
		/// Running schedule time, in seconds, for the Delayed.Function calls of
		/// DealCards_Initially. OnHitDealer1 reuses it for its popup waits. DealFunction reads it
		/// to time the first turn pointer.
		/// </summary>
		public float delay;
		/// <summary>
		/// When set together with dealerTurn and distribute, dealer flips read
		/// dealerCards[dealerIndex] without moving dealerIndex on.
		/// </summary>
		public bool again;
		/// <summary>
		/// split1, split2 and splitHolders are indexed by bet slot 0 to 2. split1/split2 hold the
		/// two hand roots that Split creates, and splitHolders is where those roots are parented.
		/// Split writes split1 and split2, and Sendcards_BackToDeck replaces them with empty
		/// arrays.
		/// </summary>
		public GameObject[] split1 = new GameObject[3];
		public GameObject[] split2 = new GameObject[3];
		public GameObject[] splitHolders = new GameObject[3];
		public GameObject SplitCardPrefab;
		GameObject split;			// Denotes the Prefab of the Slot's which are the child gameObject which has both the slots.
		/// <summary>
		/// Running number pushed onto BlackJackStatics.splitIndexes each time a split hand is
		/// queued in DistributeCard. Sendcards_BackToDeck resets it to 0.
		/// </summary>
		public int z; 				// helps in mapping player_SplitCardSlot_Holder with child prefab elements;
		/// <summary>
		/// Every card dealt to the slot tagged "dealersSlot", in deal order. Index 1 is the
		/// face-down card that OnHitDealer1/OnHitDealer2 turn over.
		/// </summary>
		public List<GameObject> dealerCards = new List<GameObject>();	// List which contains all the dealer cards.
		/// <summary>
		/// Split adds two entries here each time, first the hand of its split1 root and then the
		/// hand of its split2 root. The list is cleared when the cards go back to the deck.
		/// </summary>
		public List<SplitCard> splitPair = new List<SplitCard>();


		public GameObject bonusPanel;
		public Text bonusPaneltxt;

		/// <summary>
		/// Each tween call replaces these references, so they only ever point at the most recently
		/// created position, scale and rotation tweens.
		/// </summary>
		Interpolate.Position posAnim;
		Interpolate.Scale scaleAnim;
		Interpolate.Eulers eulersAnim;

		public static CardAnimPositions Instance
		{
			get{
				// FindObjectOfType returns null when no CardAnimPositions exists in the scene. The
				// lookup is then tried again on the next read.
				if (instance == null)
				{
					instance = FindObjectOfType<CardAnimPositions>();
				}

				return instance;
			}
		}

		void OnEnable(){
			
			// Runs only for a first-time user: the realMoney value is written as text on the bonus
			// panel and the panel is shown.
			if (UserStatics.isFirstUser == 1) {
				
				string s = UserStatics.realMoney.Value.ToString();

				// Each pass logs one character and writes the whole string again, so the label
				// ends up with the full value. With an empty string the text is not changed, but
				// the panel is still opened.
				for (int i = 0; i < s.Length; ++i) {
					string letters = s [i].ToString ();

					Debug.Log (" ---------------------------- : " + letters);

					bonusPaneltxt.text = s;
				}

				bonusPanel.SetActive (true);

			}
		}

		void Start () {
			// All four per-slot card counters start at zero, so the first card dealt to each slot
			// is counted as 1 by AdjustSpace_DynamicallyInSlots.
			dealersSlot_Elements = 0;
			playerSlot_Left_Elements = 0;
			playerSlot_Middle_Elements = 0;
			playerSlot_Right_Elements = 0;
			// Replaces any arrays set in the Inspector with three empty entries, which Split fills
			// per bet slot.
			split1 = new GameObject[3];
			split2 = new GameObject[3];

		}

		// This method sets the initial position of the card prefab on the table.
		// Represents where the dealers deck is kept.
		void setStartTransform(){
			startTransform = startcardPos.transform.position;
		}




		// This method distributes cards to the Player and the Dealer evenly.	
		public void DealCards_Initially(){

			// Timeline example, with delay starting at 0 and bets on slots 0 and 2. Slot 0's cards
			// go out at 0.8 and 1.2 s, slot 1 is skipped, slot 2's at 2.0 and 2.4 s, leaving delay
			// at 3.2. The dealer's cards follow at 3.2 and 3.6 s. The flags clear at 4.0 s and the
			// pointer, popups and buttons appear at 4.1 s.
			distribute = true;
			// The spawn point is reset at 0.5 s, before the first card can leave at 0.8 s or
			// later, so no card spawns at the slot position left by the previous round.
			Delayed.Function (() => {
					setStartTransform ();

			}, 0.5f);

				ConditionalUI.Instance.dealClick = true;
			// Leaves at least 0.8 s before the first card, so setStartTransform has already run
			// when it is dealt.
			delay += 0.8f;
			playerTurn = true;	// For changing rotation back to front, and distributing player cards.
				
				// This loop is for the Player's cards to be distributed.
				foreach (GameObject card in Slots.Instance.playerSlotCardToBeDistributed) {	// When player clicks dealCards button.
						
					// Slots without a bet get no cards, but index still advances below, so index
					// stays lined up with betTotalAmount. This relies on
					// playerSlotCardToBeDistributed listing the slots in bet-slot order.
					if (CoinsAnimations.Instance.betTotalAmount [index] > 0) {
						
							
						// Two cards per bet slot, 0.4 s apart, followed by a 0.8 s gap before the
						// next slot.
						Delayed.Function(() => {
							DistributeCard(card);
						}, delay);
						delay += 0.4f;
						Delayed.Function(() => {
							DistributeCard(card);
						}, delay);
						delay += 0.8f;
					}	
							index++;
				}

				// Cleared so the next deal starts counting bets from slot 0 again.
				index = 0;

				// The turn flags switch at the same moment the first dealer card is dealt, so its
				// flip takes a dealer branch of cardChangeFront and not the player branch.
				Delayed.Function(() => {
					playerTurn = false;
					dealerTurn = true;
				}, delay);
				// This Distribution loop for the Dealer cards.
				Delayed.Function (() => {
					DistributeCard (dealersSlot);
				}, delay);
				// Unless the round is already decided (isWinner), faceUp goes up here. The
				// dealer's second card, dealt 0.4 s later, then stays face down.
				if (!BlackJackStatics.Instance.isWinner) {
					Delayed.Function (() => {
						faceUp = true;
					}, delay);
				}
				delay += 0.4f;

				Delayed.Function(() => {
					DistributeCard (dealersSlot);
				}, delay);
				delay += 0.4f;
					
				// Clearing distribute here means later flips fall into the hit branch of
				// cardChangeFront.
				Delayed.Function(() => {
					dealerTurn = false;
					distribute = false;
				}, delay);

			// The dealer's visible total appears 0.8 s after the dealer's first card, once both
			// dealer cards have landed.
			Delayed.Function (() => {
				TurnChange.Instance.dealerHandValue.SetActive (true);
				TurnChange.Instance.dealerHandValue.GetComponentInChildren<Text> ().text = BlackJackStatics.Instance.dealerHandValue.ToString ();
			}, delay);

				// faceUp drops 0.1 s later, so hits dealt after the opening deal flip face up
				// again.
				delay += 0.1f;
				Delayed.Function(() => {
					faceUp = false;
				}, delay);


				Delayed.Function(() => {
					TurnChange.Instance.changeTurnPointer ();
				}, delay);
				
				// Even money is checked before insurance, and only one of them is offered. The
				// chosen branch takes the top slot off its stack as the first one to act on.
				Delayed.Function(() => {
					if (BlackJackStatics.Instance.isEvenMoney) {
						ConditionalUI.Instance.EnableEvenMoney ();
						CoinsAnimations.Instance.target = ConditionalUI.Instance.evenMoneyStack.Peek ();
						ConditionalUI.Instance.NextEvenMoneySlot (CoinsAnimations.Instance.target);
						ConditionalUI.Instance.prevSelectedSlot = ConditionalUI.Instance.evenMoneyStack.Peek ();
						ConditionalUI.Instance.evenMoneyStack.Pop ();
					} else if (SFSBlackJack.Instance.isInsurance) {
						ConditionalUI.Instance.ShowInsurancePopUp ();
						ConditionalUI.Instance.NextInsuranceSlot (CoinsAnimations.Instance.target);
						ConditionalUI.Instance.prevSelectedSlot = ConditionalUI.Instance.insuranceStack.Peek ();
						ConditionalUI.Instance.insuranceStack.Pop ();
					}
				}, delay);

				Delayed.Function (() => {
					distribute = false;
				}, delay);

				Delayed.Function(() => {
					// The action buttons are shown only when even money is not being offered.
					if(!BlackJackStatics.Instance.isEvenMoney) {
						ConditionalUI.Instance.showButton ();
						ConditionalUI.Instance.disableButton ();
					}
				}, delay);

				// These run at once on the deal click and are not scheduled, so the deal and clear
				// buttons disappear before any card moves.
				ConditionalUI.Instance.dealButton.SetActive (false);
				ConditionalUI.Instance.clearButton.SetActive (false);
				ConditionalUI.Instance.allClearButton.SetActive (false);

				BlackJackStatics.Instance.rebetClicked = false;

		}
		/// <summary>
		/// Goes straight to the two-argument DistributeCard, which skips the split handling and
		/// uses the given tween duration.
		/// </summary>
		public void OnHit(float delay){
			DistributeCard (Instance.target, delay);
		}	
		/// <summary>
		/// Uses the split-aware DistributeCard with the slot last stored in Instance.target.
		/// </summary>
		public void OnHit(){
			DistributeCard (Instance.target);
		}
		public void OnHitDealer1(){
			AudioPlayer.PlaySFX ("cardDeal",0f);
			
					// dealerIndex = 1 makes any dealer branch of cardChangeFront read
					// dealerCards[1], the face-down card being turned here.
					Instance.dealerIndex = 1;
					Instance.FlippingCard_BackToFront(Instance.dealerCards[1]);
			TurnChange.Instance.dealerHandValue.GetComponentInChildren<Text>().text = BlackJackStatics.Instance.dealerPoints[1];

			if (BlackJackStatics.Instance.dealerBlackjack) {
				TurnChange.Instance.dealerHandValue.GetComponentInChildren<Text>().text = "BJ";
			}

				// The insurance wait is one second per popup that Insurance will show. Three
				// qualifying slots wait 3 s, two wait 2 s, one waits 1 s, and none waits 0.8 s.
				// For example, insurance and a bet on slots 0 and 2 only reach the second branch
				// and give 2 s.
				if (BlackJackStatics.Instance.insuranceAmt [0] > 0 && CoinsAnimations.Instance.betTotalAmount [0] > 0 &&
					BlackJackStatics.Instance.insuranceAmt [1] > 0 && CoinsAnimations.Instance.betTotalAmount [1] > 0 &&
					BlackJackStatics.Instance.insuranceAmt [2] > 0 && CoinsAnimations.Instance.betTotalAmount [2] > 0) {
							StartCoroutine(Insurance ());
							delay = 3f;
				} 
			else if(BlackJackStatics.Instance.insuranceAmt [0] > 0 && BlackJackStatics.Instance.insuranceAmt[1] > 0  && CoinsAnimations.Instance.betTotalAmount [0] > 0 && CoinsAnimations.Instance.betTotalAmount [1] > 0|| 
				(BlackJackStatics.Instance.insuranceAmt [1] > 0 && BlackJackStatics.Instance.insuranceAmt [2] > 0 && CoinsAnimations.Instance.betTotalAmount [1] > 0 && CoinsAnimations.Instance.betTotalAmount [2] > 0) || 
				(BlackJackStatics.Instance.insuranceAmt [0] > 0 && BlackJackStatics.Instance.insuranceAmt [2] > 0 && CoinsAnimations.Instance.betTotalAmount [0] > 0 && CoinsAnimations.Instance.betTotalAmount [2] > 0)) {
					
				StartCoroutine (Insurance ());
						delay = 2f;
					}
			else if ( (BlackJackStatics.Instance.insuranceAmt [0] > 0 && CoinsAnimations.Instance.betTotalAmount [0] > 0) ||  (BlackJackStatics.Instance.insuranceAmt [1] > 0 && CoinsAnimations.Instance.betTotalAmount [1] > 0) || (BlackJackStatics.Instance.insuranceAmt [2] > 0 && CoinsAnimations.Instance.betTotalAmount [2] > 0)) {
						
					StartCoroutine(Insurance());
							delay = 1f;
					} 
					else {
						delay = 0.8f;
					}
						

				// Runs once the insurance popups are done. The even-money wait is then added to
				// the cleared delay.
				Delayed.Function(() => {
				// The insurance wait has passed by now, so the even-money wait starts from zero.
				delay = 0;
				// Same sizing for even money, one second per qualifying slot. With no qualifying
				// slot delay stays 0, so the result callback below runs at the next
				// Delayed.Function tick.
				if (BlackJackStatics.Instance.evenMoneyStatus [0] && CoinsAnimations.Instance.betTotalAmount [0] > 0 &&
					BlackJackStatics.Instance.evenMoneyStatus [1] && CoinsAnimations.Instance.betTotalAmount [1] > 0 &&
					BlackJackStatics.Instance.evenMoneyStatus [2] && CoinsAnimations.Instance.betTotalAmount [2] > 0) {
							StartCoroutine(EvenMoney ());
							delay += 3f;
				} 
				else if(BlackJackStatics.Instance.evenMoneyStatus [0] && BlackJackStatics.Instance.evenMoneyStatus [1] && CoinsAnimations.Instance.betTotalAmount [0] > 0 && CoinsAnimations.Instance.betTotalAmount [1] > 0 || 
					(BlackJackStatics.Instance.evenMoneyStatus [1] && BlackJackStatics.Instance.evenMoneyStatus [2] && CoinsAnimations.Instance.betTotalAmount [1] > 0 && CoinsAnimations.Instance.betTotalAmount [2] > 0) || 
					(BlackJackStatics.Instance.evenMoneyStatus [0] && BlackJackStatics.Instance.evenMoneyStatus [2] && CoinsAnimations.Instance.betTotalAmount [0] > 0 && CoinsAnimations.Instance.betTotalAmount [2] > 0)) {
					
					StartCoroutine (EvenMoney ());
						delay += 2f;
					} 
				else if((BlackJackStatics.Instance.evenMoneyStatus [0] && CoinsAnimations.Instance.betTotalAmount [0] > 0)|| (BlackJackStatics.Instance.evenMoneyStatus [1] &&CoinsAnimations.Instance.betTotalAmount [1] > 0) || (BlackJackStatics.Instance.evenMoneyStatus [2] &&CoinsAnimations.Instance.betTotalAmount [2] > 0)) {

					StartCoroutine(EvenMoney ());
						delay += 1f;
					}

				// Result stage, after both popup waits.
				Delayed.Function(() => {
					
				// Clearing Instance.delay here lets the next DealCards_Initially start its
				// schedule from zero. The new-game and rebet buttons follow 0.7 s later.
				Instance.delay = 0;

				if (BlackJackStatics.Instance.isDealerBust) {
					PopUps.Instance.DealerBustPopUps ();
				}
				// Push is animated only for slots that were not split. Split slots report their
				// results through SplitWinner below.
				if (BlackJackStatics.Instance.pushOnSlots [0] && !BlackJackStatics.Instance.splitDone[0]) {
					ConditionalUI.Instance.PushAnimation (0);
					}
				if (BlackJackStatics.Instance.pushOnSlots [1] && !BlackJackStatics.Instance.splitDone[1]) {
					ConditionalUI.Instance.PushAnimation (1);
					}

				if (BlackJackStatics.Instance.pushOnSlots [2] && !BlackJackStatics.Instance.splitDone[2]) {
					ConditionalUI.Instance.PushAnimation (2);
					}


				Debug.Log ("CoinsAnimations.Instance.betTotalAmount [0] : " + CoinsAnimations.Instance.betTotalAmount [0]);
				Debug.Log ("CoinsAnimations.Instance.betTotalAmount [1] : " + CoinsAnimations.Instance.betTotalAmount [1]);
				Debug.Log ("CoinsAnimations.Instance.betTotalAmount [2] : " + CoinsAnimations.Instance.betTotalAmount [2]);

					// Per bet slot, in order of precedence: a split slot reports through
					// SplitWinner, with the slot numbered from 1; otherwise a won slot shows the
					// win animation, amount and sound; otherwise a slot with a bet shows the house
					// win. A slot with no bet shows nothing.
					if (BlackJackStatics.Instance.splitDone [0] && CoinsAnimations.Instance.betTotalAmount [0] > 0) {

					SFSBlackJack.Instance.SplitWinner (1, BlackJackStatics.Instance.playerWin1Split, BlackJackStatics.Instance.playerWin1Amt);
				} else if (BlackJackStatics.Instance.playerWonSlot [0] && CoinsAnimations.Instance.betTotalAmount[0] > 0) {
					PopUps.Instance.ShowWinniningAnimation (0);
					PopUps.Instance.ShowWinAmount (0);
					AudioPlayer.PlaySFX ("win",0f);

					} else if (CoinsAnimations.Instance.betTotalAmount [0] > 0 && !BlackJackStatics.Instance.splitDone[0]) {
						PopUps.Instance.ShowHouseWins (0);
					}
						Debug.Log ("BlackJackStatics.Instance.splitDone[1] : " + BlackJackStatics.Instance.splitDone [1]);
						Debug.Log ("CoinsAnimations.Instance.betTotalAmount[1] : " + CoinsAnimations.Instance.betTotalAmount[1]);


					if (BlackJackStatics.Instance.splitDone [1] && CoinsAnimations.Instance.betTotalAmount [1] > 0) {
					SFSBlackJack.Instance.SplitWinner (2, BlackJackStatics.Instance.playerWin2Split, BlackJackStatics.Instance.playerWin2Amt);
				} else if (BlackJackStatics.Instance.playerWonSlot [1] && CoinsAnimations.Instance.betTotalAmount[1] > 0) {
					PopUps.Instance.ShowWinniningAnimation (1);
					PopUps.Instance.ShowWinAmount (1);
					AudioPlayer.PlaySFX ("win",0f);

					} else if (CoinsAnimations.Instance.betTotalAmount [1] > 0 && !BlackJackStatics.Instance.splitDone[1]) {
						PopUps.Instance.ShowHouseWins (1);
					}
				if (BlackJackStatics.Instance.splitDone [2] && CoinsAnimations.Instance.betTotalAmount [2] > 0) {
					SFSBlackJack.Instance.SplitWinner (3, BlackJackStatics.Instance.playerWin3Split, BlackJackStatics.Instance.playerWin3Amt);
				} else if (BlackJackStatics.Instance.playerWonSlot [2] && CoinsAnimations.Instance.betTotalAmount[2] > 0) {
					PopUps.Instance.ShowWinniningAnimation (2);
					PopUps.Instance.ShowWinAmount (2);
					AudioPlayer.PlaySFX ("win",0f);

					} else if (CoinsAnimations.Instance.betTotalAmount [2] > 0 && !BlackJackStatics.Instance.splitDone[2]) {
						PopUps.Instance.ShowHouseWins (2);
					}

				// The insurance markers are destroyed here and the list is cleared a few lines
				// below, so no destroyed objects are left in it for the next round.
				foreach (GameObject insurance in ConditionalUI.Instance.insurancePrefabslist) {
					Destroy (insurance);
				}

					// A zero total leaves the TotalWin label as it was.
					if (CoinsAnimations.Instance.TotalWinAmt != 0) {
					ConditionalUI.Instance.TotalWin.GetComponent<Text>().text = CoinsAnimations.Instance.TotalWinAmt.ToString ();
					}
				// The static balance is updated only now, after the results are on screen.
				BlackJackStatics.real_money = BlackJackStatics.Instance.winAmtDelay;

				ConditionalUI.Instance.insurancePrefabslist.Clear ();


				// The new-game control (only if newGame is set) and the rebet control appear 0.7 s
				// after the results.
				Delayed.Function(() => {
					if (BlackJackStatics.Instance.newGame) {
						ConditionalUI.Instance.newGame.SetActive (true);
					}
					ConditionalUI.Instance.rebetAllowed.SetActive (true);
				}, 0.7f);
			
			}, delay);
		}, delay);
	}
		public void OnHitDealer2(){
			// The face-down dealer card is turned at 0.8 s, and the further dealer cards start at
			// 1.2 s, after that flip has finished.
			Delayed.Function(() => {
				Instance.dealerIndex = 1;
				Instance.FlippingCard_BackToFront(Instance.dealerCards [1]);
				TurnChange.Instance.dealerHandValue.GetComponentInChildren<Text>().text = BlackJackStatics.Instance.dealerPoints[1];
			
			}, 0.8f);
			// The count is read at call time, not when cardDistribute starts 1.2 s later.
			int count = BlackJackStatics.Instance.dealerCards.Count;
			Debug.Log ("dealer cards count : " + count);

				Delayed.Function(() => {
					StartCoroutine (cardDistribute (count));
				}, 1.2f);
		}

		/// <summary>
		/// Deals dealer cards from index 2 onward, one per second, updating the dealer total from
		/// dealerPoints[i] each time. Example with count 4: cards 2 and 3 go out at 0 and 1 s,
		/// leaving the local delay at 2.
		/// </summary>
		IEnumerator cardDistribute(int count){

				// This local delay, not the field, is what the nested callbacks below capture and
				// change.
				float delay = 0; 
				for (int i = 0; i < count; i++) {
					// Indices 0 and 1 were placed during the opening deal.
					if (i > 1) {
						Instance.dealerIndex = i;
						DistributeCard (Instance.dealersSlot);
						Debug.Log ("BlackJackStatics.Instance.dealerPoints.Count : " + BlackJackStatics.Instance.dealerPoints.Count);
						TurnChange.Instance.dealerHandValue.GetComponentInChildren<Text> ().text = BlackJackStatics.Instance.dealerPoints [i];
						delay++;
						yield return new WaitForSeconds(1f);
					}
				}
			if (BlackJackStatics.Instance.dealerBlackjack) {
				TurnChange.Instance.dealerHandValue.GetComponentInChildren<Text> ().text = "BJ";
			}
				// The insurance wait replaces the card count (=, not +=). It is 3, 2 or 1 s per
				// qualifying slot. With no qualifying slot the delay keeps the number of extra
				// cards dealt, so count 4 waits 2 s.
				if (BlackJackStatics.Instance.insuranceAmt [0] > 0 && CoinsAnimations.Instance.betTotalAmount [0] > 0 &&
					BlackJackStatics.Instance.insuranceAmt [1] > 0 && CoinsAnimations.Instance.betTotalAmount [1] > 0 &&
					BlackJackStatics.Instance.insuranceAmt [2] > 0 && CoinsAnimations.Instance.betTotalAmount [2] > 0) {
							StartCoroutine(Insurance());
							delay = 3f;
				} else if (BlackJackStatics.Instance.insuranceAmt [0] > 0 && BlackJackStatics.Instance.insuranceAmt [1] > 0 && CoinsAnimations.Instance.betTotalAmount [0] > 0 && CoinsAnimations.Instance.betTotalAmount [1] > 0 || 
					(BlackJackStatics.Instance.insuranceAmt [1] > 0 && BlackJackStatics.Instance.insuranceAmt [2] > 0 && CoinsAnimations.Instance.betTotalAmount [1] > 0 && CoinsAnimations.Instance.betTotalAmount [2] > 0) || 
					(BlackJackStatics.Instance.insuranceAmt [0] > 0 && BlackJackStatics.Instance.insuranceAmt [2] > 0 && CoinsAnimations.Instance.betTotalAmount [0] > 0 && CoinsAnimations.Instance.betTotalAmount [2] > 0)) {
					
					StartCoroutine (Insurance ());
						delay = 2f;
					} else if (BlackJackStatics.Instance.insuranceAmt [0] > 0 && CoinsAnimations.Instance.betTotalAmount [0] > 0 || (BlackJackStatics.Instance.insuranceAmt [1] > 0 && CoinsAnimations.Instance.betTotalAmount [1] > 0) || (BlackJackStatics.Instance.insuranceAmt [2] > 0 && CoinsAnimations.Instance.betTotalAmount [2] > 0)) {
						
						StartCoroutine (Insurance ());
						delay = 1f;
					} 
						
				// Fired after the card and insurance wait. Captures the same local delay that the
				// even-money wait then rebuilds.
				Delayed.Function(() => {
				// The card and insurance waits have passed by now, so the even-money wait starts
				// from zero.
				delay = 0;
				// One second per qualifying slot, as in OnHitDealer1. With none, the result stage
				// follows at once.
				if (BlackJackStatics.Instance.evenMoneyStatus [0] && CoinsAnimations.Instance.betTotalAmount [0] > 0 &&
					BlackJackStatics.Instance.evenMoneyStatus [1] && CoinsAnimations.Instance.betTotalAmount [1] > 0 &&
					BlackJackStatics.Instance.evenMoneyStatus [2] && CoinsAnimations.Instance.betTotalAmount [2] > 0) {
						StartCoroutine (EvenMoney ());
							delay += 3f;
				} else if(BlackJackStatics.Instance.evenMoneyStatus [0] && BlackJackStatics.Instance.evenMoneyStatus [1] && CoinsAnimations.Instance.betTotalAmount [0] > 0 && CoinsAnimations.Instance.betTotalAmount [1] > 0 || 
					(BlackJackStatics.Instance.evenMoneyStatus [1] && BlackJackStatics.Instance.evenMoneyStatus [2] && CoinsAnimations.Instance.betTotalAmount [1] > 0 && CoinsAnimations.Instance.betTotalAmount [2] > 0) || 
					(BlackJackStatics.Instance.evenMoneyStatus [0] && BlackJackStatics.Instance.evenMoneyStatus [2] && CoinsAnimations.Instance.betTotalAmount [0] > 0 && CoinsAnimations.Instance.betTotalAmount [2] > 0)) {
					
						StartCoroutine (EvenMoney ());
						delay += 2f;
					} else if((BlackJackStatics.Instance.evenMoneyStatus [0] && CoinsAnimations.Instance.betTotalAmount [0] > 0)|| (BlackJackStatics.Instance.evenMoneyStatus [1] &&CoinsAnimations.Instance.betTotalAmount [1] > 0) || (BlackJackStatics.Instance.evenMoneyStatus [2] &&CoinsAnimations.Instance.betTotalAmount [2] > 0)) {

					StartCoroutine (EvenMoney ());
						delay += 1f;
					} 

				
					Delayed.Function(() => {
					// Fixed at 1 s, so the new-game and rebet controls appear one second after the
					// results, where OnHitDealer1 uses 0.7 s.
					delay = 1f;
					Debug.Log ("delay for win animation  : " + delay);

					if (BlackJackStatics.Instance.isDealerBust) {
						PopUps.Instance.DealerBustPopUps ();
					}
					if (BlackJackStatics.Instance.pushOnSlots [0] && !BlackJackStatics.Instance.splitDone[0]) {
						ConditionalUI.Instance.PushAnimation (0);
					}
					if (BlackJackStatics.Instance.pushOnSlots [1] && !BlackJackStatics.Instance.splitDone[1]) {
						ConditionalUI.Instance.PushAnimation (1);
					}
					if (BlackJackStatics.Instance.pushOnSlots [2] && !BlackJackStatics.Instance.splitDone[2]) {
						ConditionalUI.Instance.PushAnimation (2);
					}


					// Same result order as in OnHitDealer1, except that a split slot here also
					// plays the win sound.
					if (BlackJackStatics.Instance.splitDone [0] && CoinsAnimations.Instance.betTotalAmount [0] > 0) {
						SFSBlackJack.Instance.SplitWinner (1, BlackJackStatics.Instance.playerWin1Split, BlackJackStatics.Instance.playerWin1Amt);
						AudioPlayer.PlaySFX ("win",0f);

					} else if (BlackJackStatics.Instance.playerWonSlot [0] && CoinsAnimations.Instance.betTotalAmount[0] > 0) {
						PopUps.Instance.ShowWinniningAnimation (0);
						PopUps.Instance.ShowWinAmount (0);
						AudioPlayer.PlaySFX ("win",0f);

					} else if (CoinsAnimations.Instance.betTotalAmount [0] > 0 && !BlackJackStatics.Instance.splitDone[0]) {
						PopUps.Instance.ShowHouseWins (0);
					}
					if (BlackJackStatics.Instance.splitDone [1] && CoinsAnimations.Instance.betTotalAmount [1] > 0) {
						SFSBlackJack.Instance.SplitWinner (2, BlackJackStatics.Instance.playerWin2Split, BlackJackStatics.Instance.playerWin2Amt);
						AudioPlayer.PlaySFX ("win",0f);

					} else if (BlackJackStatics.Instance.playerWonSlot [1] && CoinsAnimations.Instance.betTotalAmount[1] > 0) {
						PopUps.Instance.ShowWinniningAnimation (1);
						PopUps.Instance.ShowWinAmount (1);
						AudioPlayer.PlaySFX ("win",0f);

					} else if (CoinsAnimations.Instance.betTotalAmount [1] > 0 && !BlackJackStatics.Instance.splitDone[1]) {
						PopUps.Instance.ShowHouseWins (1);
					}
					if (BlackJackStatics.Instance.splitDone [2] && CoinsAnimations.Instance.betTotalAmount [2] > 0) {
						SFSBlackJack.Instance.SplitWinner (3, BlackJackStatics.Instance.playerWin3Split, BlackJackStatics.Instance.playerWin3Amt);
						AudioPlayer.PlaySFX ("win",0f);

					} else if (BlackJackStatics.Instance.playerWonSlot [2] && CoinsAnimations.Instance.betTotalAmount[2] > 0) {
						PopUps.Instance.ShowWinniningAnimation (2);
						PopUps.Instance.ShowWinAmount (2);
						AudioPlayer.PlaySFX ("win",0f);

					} else if (CoinsAnimations.Instance.betTotalAmount [2] > 0 && !BlackJackStatics.Instance.splitDone[2]) {
						PopUps.Instance.ShowHouseWins (2);
					}
					// The insurance markers are destroyed before the list is cleared, so the next
					// round starts with an empty list.
					foreach (GameObject insurance in ConditionalUI.Instance.insurancePrefabslist) {
						Destroy (insurance);
					}
					ConditionalUI.Instance.insurancePrefabslist.Clear ();
					if (CoinsAnimations.Instance.TotalWinAmt != 0) {
					ConditionalUI.Instance.TotalWin.GetComponent<Text>().text = CoinsAnimations.Instance.TotalWinAmt.ToString ();
					}
				BlackJackStatics.real_money = BlackJackStatics.Instance.winAmtDelay;

				Delayed.Function(() => {
					if (BlackJackStatics.Instance.newGame) {
						ConditionalUI.Instance.newGame.SetActive (true);
					}
					ConditionalUI.Instance.rebetAllowed.SetActive (true);
				}, delay);
			}, delay);
		}, delay);
	}

		
	// This method is the core to all the assigned Animation.

		public void CardAnimations(GameObject go, Vector3 source, Vector3 dest, Vector3 startScale, Vector3 endScale, Vector3 startAngle, Vector3 endAngle, float delay){
		
			// Moves, scales and rotates the card over the same duration. Unless faceUp is set, it
			// also turns the card face up 0.5 s later, just after a 0.4 s deal tween has landed.
			Debug.Log ("CardAnimations     -----    Animation.......");
			AudioPlayer.PlaySFX ("cardsound",0f);


		// A null card makes the call do nothing apart from the log and the sound above.
		if (go != null) {
				StartCoroutine (PositionTransform (go, source, dest, delay, false));
				StartCoroutine (ScaleGameObject (go, startScale, endScale, delay));
				StartCoroutine (EulerGameObject (go, startAngle, endAngle, delay, false));
				if (!faceUp) {
					Delayed.Function (() => {
						FlippingCard_BackToFront (go);
					}, 0.5f);
				}

				}

		}
		
	/// <summary>
	/// Same three tweens as CardAnimations, but with no sound and no flip. Used for objects that
	/// never change sprite.
	/// </summary>
	public void CoinAnimations(GameObject go, Vector3 source, Vector3 dest, Vector3 startScale, Vector3 endScale, Vector3 startAngle, Vector3 endAngle, float delay){
		if (go != null) {
			StartCoroutine (PositionTransform (go, source, dest, delay, false));
			StartCoroutine (ScaleGameObject (go, startScale, endScale, delay));
			StartCoroutine (EulerGameObject (go, startAngle, endAngle, delay, false));
		}
	}

		
	// This method is responsible to position Animation.

		IEnumerator PositionTransform(GameObject CardGameObject, Vector3 SourcePosition, Vector3 TargetPosition, float delay, bool visibleAfterTarget){
			
			// The object is made active first so the tween is visible from its first frame. The
			// 0.3 s wait only ends the coroutine and does not hold back the tween, which runs on
			// its own duration.
			CardGameObject.SetActive(true);
			posAnim = new Interpolate.Position(CardGameObject.transform, SourcePosition, TargetPosition, delay);
			yield return new WaitForSeconds(0.3f);
		}

	/* This method for Scaling while card is distributed.
	 */
		IEnumerator ScaleGameObject(GameObject CardGameObject, Vector3 SourcePosition, Vector3 TargetPosition, float delay){
			CardGameObject.SetActive(true);
			// Scale tween from startScale to endScale over the given duration. It is started
			// together with the position tween, so both finish at the same time.
			scaleAnim = new Interpolate.Scale(CardGameObject.transform, SourcePosition, TargetPosition, delay);
			yield return new WaitForSeconds(0.3f);
		}
	
	// This method for Rotating Animation when card is distributed.

		IEnumerator EulerGameObject(GameObject CardGameObject, Vector3 SourcePosition, Vector3 TargetPosition, float delay, bool visibleAfterTarget){
			CardGameObject.SetActive(true);
			// Rotation tween over the given duration. It also does the 0.2 s flips of
			// FlippingCard_BackToFront and FlippingCard_FrontToBack.
			eulersAnim = new Interpolate.Eulers(CardGameObject.transform, SourcePosition, TargetPosition, delay);
			yield return new WaitForSeconds(0.3f);
		}
	
	
	/* Back-To-Front Animation(Without tampering the Parent/Child connection).
	 */
		void FlippingCard_BackToFront(GameObject card){
			// A destroyed card compares equal to null under Unity's overloaded check, so flips
			// scheduled for cards already destroyed do nothing.
			if(card != null){
					// Turns the card from endRotationForCard back to zero over 0.2 s. The sprite
					// is swapped halfway, at 0.1 s.
					StartCoroutine (EulerGameObject (card, endRotationForCard, new Vector3 (0, 0, 0), 0.2f, false));

				Delayed.Function (() => {
					
				cardChangeFront (card);
				}, 0.1f);
						
			}
		}
	
	void cardChangeFront (GameObject card){
		
				// Branch order matters. A player card in the opening deal reads playerCards by
				// index, and any flip outside the deal reads the newest player card. Dealer flips
				// in the deal read dealerCards by index, advancing dealerIndex only in the last
				// branch.
				if (playerTurn && distribute) {

					// playerCards is taken in deal order. With bets on slots 0 and 2, the flips
					// read entries 0 and 1 for slot 0, then 2 and 3 for slot 2.
					card.GetComponent<Image> ().sprite = CardManager.Instance.CurrentCard (BlackJackStatics.Instance.playerCards [playerIndex]);

				AudioPlayer.PlaySFX ("cardDeal",0f);

				playerIndex++;

				} else if (!distribute) {
					
				if (card != null) {// game cards back to Front
					// Outside the deal the face shown is the last entry of playerCards. The card
					// that just landed must therefore already be appended there when the flip
					// fires.
					card.GetComponent<Image> ().sprite = 
				CardManager.Instance.CurrentCard (BlackJackStatics.Instance.playerCards [BlackJackStatics.Instance.playerCards.Count - 1]);
						AudioPlayer.PlaySFX ("cardDeal",0f);
					Debug.Log (" change : " + BlackJackStatics.Instance.playerCards [BlackJackStatics.Instance.playerCards.Count - 1]);
					// Ends a hit: the flag is cleared and the action buttons come back once the
					// hit card shows its face.
					if (BlackJackStatics.Instance.playerIsHitting) {
						BlackJackStatics.Instance.playerIsHitting = false;
								ConditionalUI.Instance.showButton ();
								ConditionalUI.Instance.disableButton ();
					}
				}
				} else if (dealerTurn && distribute && again) {

				// With again set, the face comes from dealerCards[dealerIndex] and the index is
				// not moved on.
				card.GetComponent<Image> ().sprite = CardManager.Instance.CurrentCard (BlackJackStatics.Instance.dealerCards [dealerIndex]);
				AudioPlayer.PlaySFX ("cardDeal",0f);
				Debug.Log ("BlackJackStatics.Instance.dealerCards [dealerIndex] : " + BlackJackStatics.Instance.dealerCards [dealerIndex]);


				} 
				else if (dealerTurn && distribute) {
				
					card.GetComponent<Image> ().sprite = CardManager.Instance.CurrentCard (BlackJackStatics.Instance.dealerCards [dealerIndex]);
				AudioPlayer.PlaySFX ("cardDeal",0f);
				Debug.Log ("BlackJackStatics.Instance.dealerCards [dealerIndex] : " + BlackJackStatics.Instance.dealerCards [dealerIndex]);

					// The index stops at 1. The first dealer card shows entry 0, and any later
					// opening-deal flip shows entry 1.
					if(dealerIndex < 1){
						dealerIndex++;
					}
				}
				// Cleared after every flip; DistributeCard sets it true when a card is dealt.
				BlackJackStatics.Instance.Animation = false;
			}
	
	// Front-To-Back Animation(Without tampering the Parent/Child connection).
		void FlippingCard_FrontToBack(GameObject card){
			if(card != null){
				// Opposite of FlippingCard_BackToFront: turns from zero to 180 degrees on Y and
				// swaps to the back sprite at 0.1 s.
				StartCoroutine (EulerGameObject (card, new Vector3 (0, 0, 0), new Vector3 (0, 180, 0), 0.2f, false));
				Delayed.Function (() => {
					cardChangeBack (card);
				}, 0.1f);
				
			}
		}
	
	// Image of Card is changed to the back. 
	void cardChangeBack(GameObject card){
		card.GetComponent<Image>().sprite = cardbackSprite;
	}
	
	// This method distributes all the cards that is required.

	public void DistributeCard (GameObject target){

		// Set for every deal and cleared by cardChangeFront when the card turns face up.
		BlackJackStatics.Instance.Animation = true;
		// Split turn 1: the card goes into the second split hand (split2) of the slot whose bet is
		// selected. splitTurn moves to 2, so the next call fills the first hand (split1).
		if (BlackJackStatics.Instance.splitClicked && BlackJackStatics.Instance.splitTurn == 1) {

				if (CoinsAnimations.Instance.target != null) {
				if (CoinsAnimations.Instance.target.tag == "betSlot1") {
				
				BlackJackStatics.Instance.splitTurn = 2;
				Debug.Log (" --------------------- ");
				// Every card is created at the deck point and then moved toward the slot by the
				// 0.4 s tween started below.
				GameObject go = Instantiate (CardGameObject, startTransform, Quaternion.identity);
				go.name = "Iddfd";
				go.GetComponent<Image> ().sprite = cardbackSprite;
					go.transform.position = new Vector3 (go.transform.position.x, go.transform.position.y, 0f);
					// Parented under the split hand's layout group, so the layout places it beside
					// that hand's other card.
					go.transform.SetParent (split2[0].GetComponentInChildren<HorizontalLayoutGroup>().transform, false);
					Debug.Log ("split card mein aai....turn 1");

				cardsList.Add (go);
				cardsstartpos.Add (target);
		
				// Spacing and the tween end point come from the target argument (the card slot),
				// not from the split hand the card is parented to.
				AdjustSpace_DynamicallyInSlots (target);
				endTransform = target.transform.position;
				// StartCoroutine needs this object active, so it is switched on before
				// CardAnimations starts the tweens.
				gameObject.SetActive (true);
				CardAnimations (go, startTransform, endTransform, startScaleForCard, endScaleForCard, startRotationForCard, endRotationForCard, 0.4f);

					// Child 0 of a split root is the hand's card area (the SplitCard "itself") and
					// child 1 is its pointer.
					GameObject ss = split2[0].transform.GetChild (0).gameObject;
					int slot;

					// The hand is queued for play when its value is numeric and at most 21, or not
					// numeric at all. A value such as "22" parses but is over 21, so no hand is
					// queued and only the pointer text is updated below.
					if (Int32.TryParse(BlackJackStatics.Instance.firstSlot1SplitCardsvalue, out slot)) {
						if (Int32.Parse (BlackJackStatics.Instance.firstSlot1SplitCardsvalue) <= 21) {
							ConditionalUI.Instance.splitCards.Push (ss);
							// The queued hand also becomes the current hit target at once.
							Instance.target = ss;
							ss = split2[0].transform.GetChild (1).gameObject;
							ss.GetComponentInChildren<Text>().text = BlackJackStatics.Instance.firstSlot1SplitCardsvalue;

							int splitSlotChild = Instance.splitHolders [0].transform.childCount;
							// Range(0, 10000) gives 0 to 9999. The suffix marks the bet slot and
							// split turn, and the resulting name is what ChangeTurnPointerSplit is
							// given.
							int randomNumber = UnityEngine.Random.Range (0, 10000);
							ss.name = randomNumber.ToString 	() + "a";
							ConditionalUI.Instance.turnChange.Add (ss);
							ConditionalUI.Instance.ChangeTurnPointerSplit (ss.name);
							// Each queued hand pushes the running z, which links it to its entry
							// on the splitIndexes stack.
							BlackJackStatics.Instance.splitIndexes.Push (z);
							z++;
							// A hand worth exactly 21 is flagged to stand and gets the
							// not-your-turn sprite on its pointer.
							if (Int32.Parse (BlackJackStatics.Instance.firstSlot1SplitCardsvalue) == 21) {
								BlackJackStatics.Instance.splitStand21FirstSlot = true;
								split2 [0].transform.GetChild (1).GetComponent<Image> ().sprite = TurnChange.Instance.NonturnSprite;
							}
						}
					} else {
						ConditionalUI.Instance.splitCards.Push (ss);
						Instance.target = ss;
						ss = split2[0].transform.GetChild (1).gameObject;
						ss.GetComponentInChildren<Text>().text = BlackJackStatics.Instance.firstSlot1SplitCardsvalue;

						int splitSlotChild = Instance.splitHolders [0].transform.childCount;
						int randomNumber = UnityEngine.Random.Range (0, 10000);
						ss.name = randomNumber.ToString 	() + "a";
						ConditionalUI.Instance.turnChange.Add (ss);
						ConditionalUI.Instance.ChangeTurnPointerSplit (ss.name);
						BlackJackStatics.Instance.splitIndexes.Push (z);
						z++;
					}
					 // Runs in every case, so the pointer text shows the value even when the hand
					 // was not queued.
					 ss = split2[0].transform.GetChild (1).gameObject;
					ss.GetComponentInChildren<Text>().text = BlackJackStatics.Instance.firstSlot1SplitCardsvalue;

				}else if (CoinsAnimations.Instance.target.tag == "betSlot2") {
					
					// Same as the slot 1 branch, for bet slot 2 with name suffix "b".
					BlackJackStatics.Instance.splitTurn = 2;
					Debug.Log (" --------------------- ");
					GameObject go = Instantiate (CardGameObject, startTransform, Quaternion.identity);
					go.name = "Iddfd";
					go.GetComponent<Image> ().sprite = cardbackSprite;
					go.transform.position = new Vector3 (go.transform.position.x, go.transform.position.y, 0f);
					go.transform.SetParent (split2[1].GetComponentInChildren<HorizontalLayoutGroup>().transform, false);

				
					cardsList.Add (go);
					cardsstartpos.Add (target);

					AdjustSpace_DynamicallyInSlots (target);
					endTransform = target.transform.position;
					gameObject.SetActive (true);

					CardAnimations (go, startTransform, endTransform, startScaleForCard, endScaleForCard, startRotationForCard, endRotationForCard, 0.4f);

					GameObject pp = split2[1].transform.GetChild (0).gameObject;
					int slot;

					if (Int32.TryParse(BlackJackStatics.Instance.firstSlot1SplitCardsvalue, out slot)) {
						if (Int32.Parse (BlackJackStatics.Instance.firstSlot1SplitCardsvalue) <= 21) {
							ConditionalUI.Instance.splitCards.Push (pp);
							Instance.target = pp;
							pp = split2[1].transform.GetChild (1).gameObject;
							pp.GetComponentInChildren<Text>().text = BlackJackStatics.Instance.firstSlot1SplitCardsvalue;
							ConditionalUI.Instance.turnChange.Add (pp);

							int splitSlotChild = Instance.splitHolders [1].transform.childCount;
							int randomNumber = UnityEngine.Random.Range (0, 10000);
							pp.name = randomNumber.ToString 	() + "b";
							Debug.Log ("split card mein aai....turn 1");
							ConditionalUI.Instance.ChangeTurnPointerSplit (pp.name);
							BlackJackStatics.Instance.splitIndexes.Push (z);
							z++;
							if (Int32.Parse (BlackJackStatics.Instance.firstSlot1SplitCardsvalue) == 21) {
								BlackJackStatics.Instance.splitStand21FirstSlot = true;
								split2 [1].transform.GetChild (1).GetComponent<Image> ().sprite = TurnChange.Instance.NonturnSprite;
							}
						}
					} else {
						ConditionalUI.Instance.splitCards.Push (pp);
						Instance.target = pp;
						pp = split2[1].transform.GetChild (1).gameObject;
						pp.GetComponentInChildren<Text>().text = BlackJackStatics.Instance.firstSlot1SplitCardsvalue;
						ConditionalUI.Instance.turnChange.Add (pp);

						int splitSlotChild = Instance.splitHolders [1].transform.childCount;
						int randomNumber = UnityEngine.Random.Range (0, 10000);
						pp.name = randomNumber.ToString 	() + "b";
						Debug.Log ("split card mein aai....turn 1");
						ConditionalUI.Instance.ChangeTurnPointerSplit (pp.name);
						BlackJackStatics.Instance.splitIndexes.Push (z);
						z++;
					}
					pp = split2[1].transform.GetChild (1).gameObject;
					pp.GetComponentInChildren<Text>().text = BlackJackStatics.Instance.firstSlot1SplitCardsvalue;

				}else if (CoinsAnimations.Instance.target.tag == "betSlot3") {


					// Same as the slot 1 branch, for bet slot 3 with name suffix "c".
					BlackJackStatics.Instance.splitTurn = 2;
					GameObject go = Instantiate (CardGameObject, startTransform, Quaternion.identity);
					go.name = "Iddfd";
					go.GetComponent<Image> ().sprite = cardbackSprite;
					go.transform.position = new Vector3 (go.transform.position.x, go.transform.position.y, 0f);
					go.transform.SetParent (split2[2].GetComponentInChildren<HorizontalLayoutGroup>().transform, false);


					cardsList.Add (go);
					cardsstartpos.Add (target);

					AdjustSpace_DynamicallyInSlots (target);
					endTransform = target.transform.position;
					gameObject.SetActive (true);

					CardAnimations (go, startTransform, endTransform, startScaleForCard, endScaleForCard, startRotationForCard, endRotationForCard, 0.4f);

					GameObject zz = split2[2].transform.GetChild (0).gameObject;
					int slot;

					if (Int32.TryParse(BlackJackStatics.Instance.firstSlot1SplitCardsvalue, out slot)) {
						if (Int32.Parse (BlackJackStatics.Instance.firstSlot1SplitCardsvalue) <= 21) {
							ConditionalUI.Instance.splitCards.Push (zz);
							Instance.target = zz;
							zz = split2[2].transform.GetChild (1).gameObject;
							zz.GetComponentInChildren<Text>().text = BlackJackStatics.Instance.firstSlot1SplitCardsvalue;
							ConditionalUI.Instance.turnChange.Add (zz);

							int splitSlotChild = Instance.splitHolders [2].transform.childCount;
							int randomNumber = UnityEngine.Random.Range (0, 10000);
							zz.name = randomNumber.ToString () + "c";
							Debug.Log ("split card mein aai....turn1");
							ConditionalUI.Instance.ChangeTurnPointerSplit (zz.name);
							BlackJackStatics.Instance.splitIndexes.Push (z);
							z++;
							if (Int32.Parse (BlackJackStatics.Instance.firstSlot1SplitCardsvalue) == 21) {
								BlackJackStatics.Instance.splitStand21FirstSlot = true;
								split2 [2].transform.GetChild (1).GetComponent<Image> ().sprite = TurnChange.Instance.NonturnSprite;
							}
						}
					} else {
						ConditionalUI.Instance.splitCards.Push (zz);
						Instance.target = zz;
						zz = split2[2].transform.GetChild (1).gameObject;
						zz.GetComponentInChildren<Text>().text = BlackJackStatics.Instance.firstSlot1SplitCardsvalue;
						ConditionalUI.Instance.turnChange.Add (zz);

						int splitSlotChild = Instance.splitHolders [2].transform.childCount;
						int randomNumber = UnityEngine.Random.Range (0, 10000);
						zz.name = randomNumber.ToString () + "c";
						Debug.Log ("split card mein aai....turn1");
						ConditionalUI.Instance.ChangeTurnPointerSplit (zz.name);
						BlackJackStatics.Instance.splitIndexes.Push (z);
						z++;
					}
					zz = split2[2].transform.GetChild (1).gameObject;
					zz.GetComponentInChildren<Text>().text = BlackJackStatics.Instance.firstSlot1SplitCardsvalue;
				}

				// Only logs the top of the stack; nothing is removed here.
				if (BlackJackStatics.Instance.splitIndexes.Count > 0) {
					int q = BlackJackStatics.Instance.splitIndexes.Peek ();
					Debug.Log ("BlackJackStatics.Instance.splitIndexes.Peek () : " + q);
				}
				Debug.Log ("BlackJackStatics.Instance.firstSlot2SplitCardsvalue : " + BlackJackStatics.Instance.firstSlot2SplitCardsvalue);
				Debug.Log ("BlackJackStatics.Instance.firstSlot1SplitCardsvalue : " + BlackJackStatics.Instance.firstSlot1SplitCardsvalue);

		}
		}else if (BlackJackStatics.Instance.splitClicked && BlackJackStatics.Instance.splitTurn == 2) {
				if (CoinsAnimations.Instance.target != null) {

				if (CoinsAnimations.Instance.target.tag == "betSlot1") {
					GameObject go = Instantiate (CardGameObject, startTransform, Quaternion.identity);
					go.name = "Iddfd";
					go.GetComponent<Image> ().sprite = cardbackSprite;
					go.transform.position = new Vector3 (go.transform.position.x, go.transform.position.y, 0f);
					// Split set this padding to -83; with two cards in the hand it goes back to 0.
					split1 [0].GetComponentInChildren<HorizontalLayoutGroup> ().padding.left = 0;
						go.transform.SetParent (split1 [0].GetComponentInChildren<HorizontalLayoutGroup> ().transform, false);


					cardsList.Add (go);
					cardsstartpos.Add (target);

					AdjustSpace_DynamicallyInSlots (target);
					endTransform = target.transform.position;
					gameObject.SetActive (true);
					CardAnimations (go, startTransform, endTransform, startScaleForCard, endScaleForCard, startRotationForCard, endRotationForCard, 0.4f);
					BlackJackStatics.Instance.splitClicked = false;

						GameObject dd = split1 [0].transform.GetChild (0).gameObject;
					int slot;

					// Same rule as turn 1, using the second hand's value: numeric values above 21
					// are not queued.
					if (Int32.TryParse(BlackJackStatics.Instance.firstSlot2SplitCardsvalue, out slot)) {
						if (Int32.Parse (BlackJackStatics.Instance.firstSlot2SplitCardsvalue) <= 21) {
							ConditionalUI.Instance.splitCards.Push (dd);
							Instance.target = dd;
							dd = split1 [0].transform.GetChild (1).gameObject;
							dd.GetComponentInChildren<Text>(true).text = BlackJackStatics.Instance.firstSlot2SplitCardsvalue;
							ConditionalUI.Instance.turnChange.Add (dd);

							int splitSlotChild = Instance.splitHolders [0].transform.childCount;
							int randomNumber = UnityEngine.Random.Range (0, 10000);
							dd.name = randomNumber.ToString () + "a1";
							Debug.Log ("split card mein aai....turn 2");
							ConditionalUI.Instance.ChangeTurnPointerSplit (dd.name);
							BlackJackStatics.Instance.splitIndexes.Push (z); 
							z++;
							if (Int32.Parse (BlackJackStatics.Instance.firstSlot2SplitCardsvalue) == 21) {
								BlackJackStatics.Instance.splitStand21SecondSlot = true;
								split1 [0].transform.GetChild (1).GetComponent<Image> ().sprite = TurnChange.Instance.NonturnSprite;
							}

						}
					} else {
						ConditionalUI.Instance.splitCards.Push (dd);
						Instance.target = dd;
						dd = split1 [0].transform.GetChild (1).gameObject;
						dd.GetComponentInChildren<Text>(true).text = BlackJackStatics.Instance.firstSlot2SplitCardsvalue;
						ConditionalUI.Instance.turnChange.Add (dd);

						int splitSlotChild = Instance.splitHolders [0].transform.childCount;
						int randomNumber = UnityEngine.Random.Range (0, 10000);
						dd.name = randomNumber.ToString () + "a1";
						Debug.Log ("split card mein aai....turn 2");
						ConditionalUI.Instance.ChangeTurnPointerSplit (dd.name);
						BlackJackStatics.Instance.splitIndexes.Push (z); 
						z++;
					}
					dd = split1 [0].transform.GetChild (1).gameObject;
					dd.GetComponentInChildren<Text>(true).text = BlackJackStatics.Instance.firstSlot2SplitCardsvalue;
						// The pointer was hidden by Split. It is shown 0.4 s later, when the card
						// tween has landed.
						GameObject pointer = dd;
						Delayed.Function (() => {
							pointer.SetActive (true);
						}, 0.4f);
				}else if (CoinsAnimations.Instance.target.tag == "betSlot2") {
					GameObject go = Instantiate (CardGameObject, startTransform, Quaternion.identity);
					go.GetComponent<Image> ().sprite = cardbackSprite;
					go.name = "Iddfd";
					go.transform.position = new Vector3 (go.transform.position.x, go.transform.position.y, 0f);
					split1 [1].GetComponentInChildren<HorizontalLayoutGroup> ().padding.left = 0;
					go.transform.SetParent (split1 [1].GetComponentInChildren<HorizontalLayoutGroup> ().transform, false);


					cardsList.Add (go);
					cardsstartpos.Add (target);

					AdjustSpace_DynamicallyInSlots (target);
					endTransform = target.transform.position;
					gameObject.SetActive (true);
					CardAnimations (go, startTransform, endTransform, startScaleForCard, endScaleForCard, startRotationForCard, endRotationForCard, 0.4f);
					BlackJackStatics.Instance.splitClicked = false;

						GameObject ff = split1 [1].transform.GetChild (0).gameObject;
					int slot;

					if (Int32.TryParse(BlackJackStatics.Instance.firstSlot2SplitCardsvalue, out slot)) {
						if (Int32.Parse (BlackJackStatics.Instance.firstSlot2SplitCardsvalue) <= 21) {
							ConditionalUI.Instance.splitCards.Push (ff);
							Instance.target = ff;
							ff = split1 [1].transform.GetChild (1).gameObject;
							ff.GetComponentInChildren<Text>(true).text = BlackJackStatics.Instance.firstSlot2SplitCardsvalue;
							ConditionalUI.Instance.turnChange.Add (ff);

							int splitSlotChild = Instance.splitHolders [1].transform.childCount;
							int randomNumber = UnityEngine.Random.Range (0, 10000);
							ff.name = randomNumber.ToString () + "b1";
							Debug.Log ("split card mein aai....turn2");
							ConditionalUI.Instance.ChangeTurnPointerSplit (ff.name);
							BlackJackStatics.Instance.splitIndexes.Push (z);
							z++;
							if (Int32.Parse (BlackJackStatics.Instance.firstSlot2SplitCardsvalue) == 21) {
								BlackJackStatics.Instance.splitStand21SecondSlot = true;
								split1 [1].transform.GetChild (1).GetComponent<Image> ().sprite = TurnChange.Instance.NonturnSprite;
							}

						}
					} else {
						ConditionalUI.Instance.splitCards.Push (ff);
						Instance.target = ff;
						ff = split1 [1].transform.GetChild (1).gameObject;
						ff.GetComponentInChildren<Text>(true).text = BlackJackStatics.Instance.firstSlot2SplitCardsvalue;
						ConditionalUI.Instance.turnChange.Add (ff);

						int splitSlotChild = Instance.splitHolders [1].transform.childCount;
						int randomNumber = UnityEngine.Random.Range (0, 10000);
						ff.name = randomNumber.ToString () + "b1";
						Debug.Log ("split card mein aai....turn2");
						ConditionalUI.Instance.ChangeTurnPointerSplit (ff.name);
						BlackJackStatics.Instance.splitIndexes.Push (z);
						z++;
					}
					ff = split1 [1].transform.GetChild (1).gameObject;
					ff.GetComponentInChildren<Text>(true).text = BlackJackStatics.Instance.firstSlot2SplitCardsvalue;
						GameObject pointer = ff;
						Delayed.Function (() => {
							pointer.SetActive (true);
						}, 0.4f);
				}else if (CoinsAnimations.Instance.target.tag == "betSlot3") {
					GameObject go = Instantiate (CardGameObject, startTransform, Quaternion.identity);
					go.name = "Iddfd";
					go.GetComponent<Image> ().sprite = cardbackSprite;
					go.transform.position = new Vector3 (go.transform.position.x, go.transform.position.y, 0f);
					split1 [2].GetComponentInChildren<HorizontalLayoutGroup> ().padding.left = 0;
					go.transform.SetParent (split1 [2].GetComponentInChildren<HorizontalLayoutGroup> ().transform, false);


					cardsList.Add (go);
					cardsstartpos.Add (target);

					AdjustSpace_DynamicallyInSlots (target);
					endTransform = target.transform.position;
					gameObject.SetActive (true);
					CardAnimations (go, startTransform, endTransform, startScaleForCard, endScaleForCard, startRotationForCard, endRotationForCard, 0.4f);
					BlackJackStatics.Instance.splitClicked = false;
					GameObject ss = split1 [2].transform.GetChild (0).gameObject;
					int slot;

					if (Int32.TryParse (BlackJackStatics.Instance.firstSlot2SplitCardsvalue, out slot)) {
						if (Int32.Parse (BlackJackStatics.Instance.firstSlot2SplitCardsvalue) <= 21) {
							ConditionalUI.Instance.splitCards.Push (ss);
							Instance.target = ss;
							ss = split1 [2].transform.GetChild (1).gameObject;
							ss.GetComponentInChildren<Text> (true).text = BlackJackStatics.Instance.firstSlot2SplitCardsvalue;
							ConditionalUI.Instance.turnChange.Add (ss);

							int splitSlotChild = Instance.splitHolders [2].transform.childCount;
							int randomNumber = UnityEngine.Random.Range (0, 10000);
							ss.name = randomNumber.ToString () + "c1";
							Debug.Log ("split card mein aai....turn2");
							ConditionalUI.Instance.ChangeTurnPointerSplit (ss.name);
							BlackJackStatics.Instance.splitIndexes.Push (z);
							z++;
							if (Int32.Parse (BlackJackStatics.Instance.firstSlot2SplitCardsvalue) == 21) {
								BlackJackStatics.Instance.splitStand21SecondSlot = true;
								split1 [2].transform.GetChild (1).GetComponent<Image> ().sprite = TurnChange.Instance.NonturnSprite;
							}

						}
					} else {
						ConditionalUI.Instance.splitCards.Push (ss);
						Instance.target = ss;
						ss = split1 [2].transform.GetChild (1).gameObject;
						ss.GetComponentInChildren<Text> (true).text = BlackJackStatics.Instance.firstSlot2SplitCardsvalue;
						ConditionalUI.Instance.turnChange.Add (ss);

						int splitSlotChild = Instance.splitHolders [2].transform.childCount;
						int randomNumber = UnityEngine.Random.Range (0, 10000);
						ss.name = randomNumber.ToString () + "c1";
						Debug.Log ("split card mein aai....turn2");
						ConditionalUI.Instance.ChangeTurnPointerSplit (ss.name);
						BlackJackStatics.Instance.splitIndexes.Push (z);
						z++;
					}
					ss = split1 [2].transform.GetChild (1).gameObject;
					ss.GetComponentInChildren<Text> (true).text = BlackJackStatics.Instance.firstSlot2SplitCardsvalue;
						GameObject pointer = ss;
						Delayed.Function (() => {
							pointer.SetActive (true);
						}, 0.4f);
				}
				if (BlackJackStatics.Instance.splitIndexes.Count > 0) {
					int q = BlackJackStatics.Instance.splitIndexes.Peek ();
					Debug.Log ("BlackJackStatics.Instance.splitIndexes.Peek () : " + q);
				}
				Debug.Log ("BlackJackStatics.Instance.firstSlot2SplitCardsvalue : " + BlackJackStatics.Instance.firstSlot2SplitCardsvalue);
				Debug.Log ("BlackJackStatics.Instance.firstSlot1SplitCardsvalue : " + BlackJackStatics.Instance.firstSlot1SplitCardsvalue);

				// After both turns, the top entries of splitIndexes and splitCards become the
				// active split index and hit target. With both hands at 21 or less, the split1
				// hand, queued last, is played first, and the split2 hand stays queued.
				if( BlackJackStatics.Instance.splitIndexes.Count > 0){
					BlackJackStatics.Instance.splitIndex = BlackJackStatics.Instance.splitIndexes.Peek ();
					BlackJackStatics.Instance.splitIndexes.Pop ();
				}
				if (ConditionalUI.Instance.splitCards.Count > 0) {
					Instance.target = ConditionalUI.Instance.splitCards.Peek ();
					ConditionalUI.Instance.splitCards.Pop ();
				}
					
				// The buttons come back after the 0.4 s card tween.
				Delayed.Function (() => {
					ConditionalUI.Instance.showButton ();
					ConditionalUI.Instance.disableButton ();
				}, 0.4f);
					

				// If the first hand to play already has 21, it stands at once and the flag is
				// reset.
				if (BlackJackStatics.Instance.splitStand21SecondSlot) {
		
					ConditionalUI.Instance.OnStandClickSplit ();
					BlackJackStatics.Instance.splitStand21SecondSlot = false;
				}

			}
		} else if(target != null){
			GameObject go = Instantiate (CardGameObject, startTransform, Quaternion.identity);
			go.name = "I have been created";
			go.GetComponent<Image> ().sprite = cardbackSprite;
			go.transform.SetParent (target.transform, false);
			cardsList.Add (go);
			cardsstartpos.Add (target);
			// Dealer cards are also listed in dealerCards, so OnHitDealer1/OnHitDealer2 can reach
			// the face-down card by index.
			if (target.tag == "dealersSlot") {
				dealerCards.Add (go);
			}
			AdjustSpace_DynamicallyInSlots (target);
			endTransform = target.transform.position;
			gameObject.SetActive (true);
				Debug.Log ("Animation.......");
				CardAnimations (go, startTransform, endTransform, startScaleForCard, endScaleForCard, startRotationForCard, endRotationForCard, 0.4f);
			
		}
		// Updated on every call with the number of split hands still queued.
		BlackJackStatics.Instance.totalCountInSplit = ConditionalUI.Instance.splitCards.Count;
	}



	/// <summary>
	/// Hit path with a caller-chosen tween duration. It has no split handling and no null check, so
	/// target must be set.
	/// </summary>
	public void DistributeCard (GameObject target, float delay){
			GameObject go = Instantiate (CardGameObject, startTransform, Quaternion.identity);
		go.GetComponent<Image> ().sprite = cardbackSprite;
		go.transform.SetParent (target.transform, false);
		go.name = "hitt";
		cardsList.Add (go);
		cardsstartpos.Add (target);
		if (target.tag == "dealersSlot") {
			dealerCards.Add (go);
		}
		AdjustSpace_DynamicallyInSlots (target);
		endTransform = target.transform.position;
		gameObject.SetActive (true);
		Debug.Log ("Animation.......");
		CardAnimations (go, startTransform, endTransform, startScaleForCard, endScaleForCard, startRotationForCard, endRotationForCard, delay);
	}


		/// <summary>
		/// Builds the two hand roots for the bet slot given by splitSlotNumber, unless that slot
		/// was already split. The parameters are only working variables here; the roots are stored
		/// through Instance.split1 and Instance.split2.
		/// </summary>
		public void Split(GameObject target,GameObject split1, GameObject split2){

			if (!BlackJackStatics.Instance.splitFirst [0] && !BlackJackStatics.Instance.splitDone[0] && BlackJackStatics.Instance.splitSlotNumber == 1) {

				GameObject go = Instantiate (SplitCardPrefab, startTransform, Quaternion.identity);
				
				go.transform.position = new Vector3 (go.transform.position.x, go.transform.position.y, 0f);
				// Child order inside a SplitCardPrefab's root: 0 card area, 1 pointer, 2 bust, 3
				// win amount, 4 house wins, 5 push. The SplitCard fields below map to these
				// children.
				split1 = go.transform.GetChild (0).gameObject;
				split1.transform.position = new Vector3 (split1.transform.position.x, split1.transform.position.y, 0f);
				go.transform.SetParent (splitHolders [0].transform, false);
				SplitCard spCards = new SplitCard ();
				spCards.parent = splitHolders [0];
				spCards.itself = split1.transform.GetChild (0).gameObject;
				spCards.Pointer = split1.transform.GetChild (1).gameObject;
				spCards.Pointer.name = "SplitPointer";
				Debug.Log ("gameOb.Pointer.name : " + spCards.Pointer.name);
				// Only the split1 hand's pointer starts hidden. DistributeCard writes its text while
				// it is hidden and turns it on after that hand's second card.
				spCards.Pointer.SetActive (false);
				spCards.Bust = split1.transform.GetChild (2).gameObject;
				spCards.WinAmt = split1.transform.GetChild (3).gameObject;
				spCards.HouseWins = split1.transform.GetChild (4).gameObject;
				spCards.Push = split1.transform.GetChild (5).gameObject;
				splitPair.Add (spCards);

					GameObject g = Instantiate (SplitCardPrefab, startTransform, Quaternion.identity);
					g.transform.position = new Vector3 (g.transform.position.x, g.transform.position.y, 0f);
					split2 = g.transform.GetChild (0).gameObject;
				split2.transform.position = new Vector3 (split2.transform.position.x, split2.transform.position.y, 0f);
				g.transform.SetParent (splitHolders [0].transform.transform, false);
				spCards = new SplitCard ();
				spCards.parent = splitHolders [0];
				spCards.itself = split2.transform.GetChild (0).gameObject;
				spCards.Pointer = split2.transform.GetChild (1).gameObject;
				spCards.Bust = split2.transform.GetChild (2).gameObject;
				spCards.WinAmt = split2.transform.GetChild (3).gameObject;
				spCards.HouseWins = split2.transform.GetChild (4).gameObject;
				spCards.Push = split2.transform.GetChild (5).gameObject;
				splitPair.Add (spCards);

				// Cards were only moved when the selected bet is this slot. The opening deal added
				// two cards per bet slot in slot order, so slot 1's cards are entries 0 and 1. The
				// second card goes to split1 and the first to split2.
				if (CoinsAnimations.Instance.target.tag == "betSlot1") {
						cardsList [1].transform.SetParent (split1.GetComponentInChildren<HorizontalLayoutGroup> ().transform, false);
						cardsList [0].transform.SetParent (split2.GetComponentInChildren<HorizontalLayoutGroup> ().transform, false);
					Instance.split1 [0] = split1;
					Instance.split2 [0] = split2;
					// The slot's main turn pointer is hidden; the split hands' pointers take over.
					TurnChange.Instance.turnPointer [0].SetActive (false);
					// Negative padding for the split1 hand while it holds a single card.
					// DistributeCard sets it back to 0 in split turn 2.
					split1.GetComponentInChildren<HorizontalLayoutGroup> ().padding.left = -83;
				}
			} else if (!BlackJackStatics.Instance.splitFirst [1] && !BlackJackStatics.Instance.splitDone[1]&& BlackJackStatics.Instance.splitSlotNumber == 2) {
				GameObject go = Instantiate (SplitCardPrefab, startTransform, Quaternion.identity);
				go.transform.position = new Vector3 (go.transform.position.x, go.transform.position.y, 0f);
				split1 = go.transform.GetChild (0).gameObject;
				split1.transform.position = new Vector3 (split1.transform.position.x, split1.transform.position.y, 0f);
				go.transform.SetParent (splitHolders [1].transform, false);
				SplitCard spCards = new SplitCard ();
				spCards.parent = splitHolders [1];
				spCards.itself = split1.transform.GetChild (0).gameObject;
				spCards.Pointer = split1.transform.GetChild (1).gameObject;
				spCards.Pointer.name = "SplitPointer";
				Debug.Log ("gameOb.Pointer.name : " + spCards.Pointer.name);
				spCards.Pointer.SetActive (false);
				spCards.Bust = split1.transform.GetChild (2).gameObject;
				spCards.WinAmt = split1.transform.GetChild (3).gameObject;
				spCards.HouseWins = split1.transform.GetChild (4).gameObject;
				spCards.Push = split1.transform.GetChild (5).gameObject;
				splitPair.Add (spCards);


					GameObject g = Instantiate (SplitCardPrefab, startTransform, Quaternion.identity);
					g.transform.position = new Vector3 (g.transform.position.x, g.transform.position.y, 0f);
					split2 = g.transform.GetChild (0).gameObject;
				split2.transform.position = new Vector3 (split2.transform.position.x, split2.transform.position.y, 0f);
				g.transform.SetParent (splitHolders [1].transform.transform, false);
				spCards = new SplitCard ();
				spCards.parent = splitHolders [1];
				spCards.itself = split2.transform.GetChild (0).gameObject;
				spCards.Pointer = split2.transform.GetChild (1).gameObject;
				spCards.Bust = split2.transform.GetChild (2).gameObject;
				spCards.WinAmt = split2.transform.GetChild (3).gameObject;
				spCards.HouseWins = split2.transform.GetChild (4).gameObject;
				spCards.Push = split2.transform.GetChild (5).gameObject;
				splitPair.Add (spCards);
				if (CoinsAnimations.Instance.target.tag == "betSlot2") {
					// Entry numbers depend on earlier bets. With a bet on slot 1, its cards took
					// entries 0 and 1, so slot 2's are 2 and 3.
					if (CoinsAnimations.Instance.betTotalAmount [0] > 0) {
						cardsList [3].transform.SetParent (split1.GetComponentInChildren<HorizontalLayoutGroup> ().transform, false);
						cardsList [2].transform.SetParent (split2.GetComponentInChildren<HorizontalLayoutGroup> ().transform, false);
					} else {
						cardsList [1].transform.SetParent (split1.GetComponentInChildren<HorizontalLayoutGroup> ().transform, false);
						cardsList [0].transform.SetParent (split2.GetComponentInChildren<HorizontalLayoutGroup> ().transform, false);
					}

					Instance.split1 [1] = split1;
					Instance.split2 [1] = split2;
					TurnChange.Instance.turnPointer [1].SetActive (false);
					split1.GetComponentInChildren<HorizontalLayoutGroup> ().padding.left = -83;
				}

			} else if (!BlackJackStatics.Instance.splitFirst [2] && !BlackJackStatics.Instance.splitDone[2] && BlackJackStatics.Instance.splitSlotNumber == 3) {
				GameObject go = Instantiate (SplitCardPrefab, startTransform, Quaternion.identity);
				go.transform.position = new Vector3 (go.transform.position.x, go.transform.position.y, 0f);
				split1 = go.transform.GetChild (0).gameObject;
				split1.transform.position = new Vector3 (split1.transform.position.x, split1.transform.position.y, 0f);
				go.transform.SetParent (splitHolders [2].transform, false);
				SplitCard spCards = new SplitCard ();
				spCards.parent = splitHolders [2];
				spCards.itself = split1.transform.GetChild (0).gameObject;
				spCards.Pointer = split1.transform.GetChild (1).gameObject;
				spCards.Pointer.name = "SplitPointer";
				Debug.Log ("gameOb.Pointer.name : " + spCards.Pointer.name);
				spCards.Pointer.SetActive (false);
				spCards.Bust = split1.transform.GetChild (2).gameObject;
				spCards.WinAmt = split1.transform.GetChild (3).gameObject;
				spCards.HouseWins = split1.transform.GetChild (4).gameObject;
				spCards.Push = split1.transform.GetChild (5).gameObject;
				splitPair.Add (spCards);

					GameObject g = Instantiate (SplitCardPrefab, startTransform, Quaternion.identity);
					g.transform.position = new Vector3 (g.transform.position.x, g.transform.position.y, 0f);
					split2 = g.transform.GetChild (0).gameObject;
				split2.transform.position = new Vector3 (split2.transform.position.x, split2.transform.position.y, 0f);
				g.transform.SetParent (splitHolders [2].transform.transform, false);
				spCards = new SplitCard ();
				spCards.parent = splitHolders [2];
				spCards.itself = split2.transform.GetChild (0).gameObject;
				spCards.Pointer = split2.transform.GetChild (1).gameObject;
				spCards.Bust = split2.transform.GetChild (2).gameObject;
				spCards.WinAmt = split2.transform.GetChild (3).gameObject;
				spCards.HouseWins = split2.transform.GetChild (4).gameObject;
				spCards.Push = split2.transform.GetChild (5).gameObject;
				splitPair.Add (spCards);
				if (CoinsAnimations.Instance.target.tag == "betSlot3") {
					// With bets on both earlier slots, slot 3's cards are entries 4 and 5. With
					// one earlier bet they are 2 and 3, and with none they are 0 and 1.
					if (CoinsAnimations.Instance.betTotalAmount [0] > 0 && CoinsAnimations.Instance.betTotalAmount [1] > 0) {
							cardsList [5].transform.SetParent (split1.GetComponentInChildren<HorizontalLayoutGroup> ().transform, false);
							cardsList [4].transform.SetParent (split2.GetComponentInChildren<HorizontalLayoutGroup> ().transform, false);
					} else if (CoinsAnimations.Instance.betTotalAmount [0] > 0 || CoinsAnimations.Instance.betTotalAmount [1] > 0) {
							cardsList [3].transform.SetParent (split1.GetComponentInChildren<HorizontalLayoutGroup> ().transform, false);
							cardsList [2].transform.SetParent (split2.GetComponentInChildren<HorizontalLayoutGroup> ().transform, false);
					} else {
							cardsList [1].transform.SetParent (split1.GetComponentInChildren<HorizontalLayoutGroup> ().transform, false);
							cardsList [0].transform.SetParent (split2.GetComponentInChildren<HorizontalLayoutGroup> ().transform, false);
					}
					Instance.split1 [2] = split1;
					Instance.split2 [2] = split2;
					TurnChange.Instance.turnPointer [2].SetActive (false);
					split1.GetComponentInChildren<HorizontalLayoutGroup> ().padding.left = -83;
				}

			}
		}
		/* Method to adjust spaces between the cards as they are been distributed.
	 */
		private void AdjustSpace_DynamicallyInSlots(GameObject target){
		
			// The dealer's slot always uses the same -169 overlap, whatever its card count.
			if (target.tag == "dealersSlot") {
			dealersSlot_Elements++;
			target.GetComponent<HorizontalLayoutGroup> ().spacing = -169;
		}

			else if (target.tag == "playerSlot_Middle") {
			// The counter is raised before Spacing is called, so Spacing always gets at least 1.
			playerSlot_Middle_Elements++;
				Spacing(playerSlot_Middle_Elements, target);
			
		} else if (target.tag == "playerSlot_Left") {
			playerSlot_Left_Elements++;
				Spacing (playerSlot_Left_Elements, target);
			
		} else if (target.tag == "playerSlot_Right") {
			playerSlot_Right_Elements++;
				Spacing(playerSlot_Right_Elements, target);
			
		}
		}

		/// <summary>
		/// Overlap by card count: 2 cards gives -137, and 3 to 5 cards give -122. A count of 1, or
		/// above 5, leaves the current spacing as it is.
		/// </summary>
		private void Spacing(int elements, GameObject target){
			switch (elements) {
			case 0:
				target.GetComponent<HorizontalLayoutGroup> ().spacing = 0;
				break;
			case 2:
				target.GetComponent<HorizontalLayoutGroup> ().spacing = -137;
				break;
			case 3:
				target.GetComponent<HorizontalLayoutGroup> ().spacing = -122;
				break;
			case 4:
				target.GetComponent<HorizontalLayoutGroup> ().spacing = -122;
				break;
			case 5:
				target.GetComponent<HorizontalLayoutGroup> ().spacing = -122;
				break;
			}
		}

	public void FinishcardGame (){
		// Every card is turned face down first; the return trip starts 0.5 s later, after the 0.2
		// s flips.
		foreach (GameObject go in cardsList) {
			FlippingCard_FrontToBack (go);
		}
		Delayed.Function (() => {
			Sendcards_BackToDeck ();
		}, 0.5f);
	}
		private void Sendcards_BackToDeck(){

		// Each card flies from its slot to finishCardPos in 0.1 s, shrinking back to the start
		// scale and turning 90 degrees on Z.
		for (int i = 0; i < cardsList.Count; i++) {
				if (cardsList [i] != null) {
						// This reuses startTransform, leaving it at the last card's slot.
						// DealCards_Initially resets it before the next deal.
						startTransform = cardsstartpos[i].transform.position;
						endTransform = finishCardPos.transform.position;
						// faceUp is normally false here, so a flip is scheduled 0.5 s out. By then
						// the card has been destroyed, and the flip's null check skips it.
						CardAnimations (cardsList [i], startTransform, endTransform, endScaleForCard, startScaleForCard, new Vector3 (0f, 180f, 0f), new Vector3 (0f, 180f, 90f), 0.1f);
				}
		 }	
			// The cards are destroyed at 0.3 s, after the 0.1 s tween.
			Delayed.Function (() => {
				for (int j = 0; j < cardsList.Count; j++) {

					if (cardsList [j] != null) {
						Destroy (cardsList [j]);
					}
				}
			}, 0.3f);
			Delayed.Function (() => {
				// dealerCards holds the same objects as part of cardsList, so destroying them
				// again has no further effect.
				for (int j = 0; j < dealerCards.Count; j++) {

					if (dealerCards [j] != null) {
						Destroy (dealerCards [j]);
					}
				}

				// Destroy only takes effect at the end of the frame, so childCount does not shrink
				// while these loops run, and every split root is reached.
				for (int j = 0; j < splitHolders [0].transform.childCount; j++) {
					GameObject spCards = splitHolders [0].transform.GetChild (j).gameObject;
					if (spCards != null) {
						Destroy (spCards);
					}
				}
				for (int j = 0; j < splitHolders [1].transform.childCount; j++) {
					GameObject spCards = splitHolders [1].transform.GetChild (j).gameObject;
					if (spCards != null) {
						Destroy (spCards);
					}
				}
				for (int j = 0; j < splitHolders [2].transform.childCount; j++) {
					GameObject spCards = splitHolders [2].transform.GetChild (j).gameObject;
					if (spCards != null) {
						Destroy (spCards);
					}
				}

			}, 0.3f);
			// The lists are emptied at 0.5 s, after the 0.3 s destroy passes have finished with
			// them.
			Delayed.Function (() => {
				cardsList.Clear ();
				dealerCards.Clear ();
				cardsstartpos.Clear ();
				Debug.Log ("card send to deck cardList : " + cardsList.Count);

			}, 0.5f);

			// These reset at once, unlike the lists above.
			z = 0;
			split1 = new GameObject[3];
			split2 = new GameObject[3];
			splitPair.Clear ();
		}
		// Integral part of New Round Button
		public void resetcardAnim(){
		// The slot counters return to zero 0.3 s later, so the next round's cards get default
		// spacing again.
		Delayed.Function (() => {
					dealersSlot_Elements = 0;
					playerSlot_Left_Elements = 0;
					playerSlot_Middle_Elements = 0;
					playerSlot_Right_Elements = 0;
			}, 0.3f);
		}

		/// <summary>
		/// Starts the deal and then sets up the play order. Bet slots whose hand is not blackjack
		/// ("BJ") are collected, sorted in descending order and pushed, so the lowest slot ends up
		/// on top of the stacks. Example: slots 0 and 2 become [2, 0] and are pushed in that order,
		/// so Peek gives slot 0.
		/// </summary>
		public void DealFunction(){

			    Instance.DealCards_Initially ();
		               Debug.Log ("BlackJackStatics.Instance.slotHandValue [0].text : " + BlackJackStatics.Instance.slotHandValue [0]);
				Debug.Log ("BlackJackStatics.Instance.slotHandValue [1].text : " + BlackJackStatics.Instance.slotHandValue [1]);
						Debug.Log ("Slots.Instance.slotHandValue [2].text : " + BlackJackStatics.Instance.slotHandValue [2]);

				// When trackPrev has entries, the order of play comes from its bet objects and the
				// bet amounts are not checked; otherwise any slot with a bet counts.
				if (Slots.Instance.trackPrev.Count != 0) {
						foreach (GameObject target in Slots.Instance.trackPrev) {
								if (target.tag == "betSlot1") {
										 if (Slots.Instance.slotHandValue [0].text != "BJ") { 
												ConditionalUI.Instance.sortedBetSlots.Add (0);
										}
								} else if (target.tag == "betSlot2") {
									if (Slots.Instance.slotHandValue [1].text != "BJ") {
												ConditionalUI.Instance.sortedBetSlots.Add (1);
										}
								} else if (target.tag == "betSlot3") {
										if (Slots.Instance.slotHandValue [2].text != "BJ") {
												ConditionalUI.Instance.sortedBetSlots.Add (2);
										}
								}
						}
				} else if (Slots.Instance.trackPrev.Count == 0) {
			Debug.Log ("CoinsAnimations.Instance.betTotalAmount[0] : " + CoinsAnimations.Instance.betTotalAmount[0]);
			Debug.Log ("CoinsAnimations.Instance.betTotalAmount[1] : " + CoinsAnimations.Instance.betTotalAmount[1]);
			Debug.Log ("CoinsAnimations.Instance.betTotalAmount[2] : " + CoinsAnimations.Instance.betTotalAmount[2]);
						Debug.Log ("BlackJackStatics.Instance.slotHandValue [0] : " + BlackJackStatics.Instance.slotHandValue [0]);
						Debug.Log ("BlackJackStatics.Instance.slotHandValue [1] : " + BlackJackStatics.Instance.slotHandValue [1]);
						Debug.Log ("BlackJackStatics.Instance.slotHandValue [2] : " + BlackJackStatics.Instance.slotHandValue [2]);

						if (CoinsAnimations.Instance.betTotalAmount [0] > 0 && Slots.Instance.slotHandValue [0].text != "BJ") {
								ConditionalUI.Instance.sortedBetSlots.Add (0);
						}
						if (CoinsAnimations.Instance.betTotalAmount [1] > 0 && Slots.Instance.slotHandValue [1].text != "BJ") {
								ConditionalUI.Instance.sortedBetSlots.Add (1);
						}
						if (CoinsAnimations.Instance.betTotalAmount [2] > 0 && Slots.Instance.slotHandValue [2].text != "BJ") {
								ConditionalUI.Instance.sortedBetSlots.Add (2);
						}
				}

				// Sorting ascending and then reversing gives descending order, so pushing leaves
				// the smallest slot on top.
				ConditionalUI.Instance.sortedBetSlots.Sort ();
				ConditionalUI.Instance.sortedBetSlots.Reverse ();
				Debug.Log ("sortedcount : " + ConditionalUI.Instance.sortedBetSlots.Count);
				
				foreach (int index in ConditionalUI.Instance.sortedBetSlots) {
						if (index == 2) {
								ConditionalUI.Instance.standStack.Push (Slots.Instance.BetSlot [2]);
								ConditionalUI.Instance.insuranceStack.Push (Slots.Instance.BetSlot [2]);
						} else if (index == 1) {
								ConditionalUI.Instance.standStack.Push (Slots.Instance.BetSlot [1]);
								ConditionalUI.Instance.insuranceStack.Push (Slots.Instance.BetSlot [1]);
						} else if (index == 0) {
								ConditionalUI.Instance.standStack.Push (Slots.Instance.BetSlot [0]);
								ConditionalUI.Instance.insuranceStack.Push (Slots.Instance.BetSlot [0]);
						}
				}

				// The slot on top of standStack becomes the active slot: its card slot becomes the
				// hit target and its bet is highlighted and selected.
				if (ConditionalUI.Instance.standStack.Count > 0) {
						GameObject s = ConditionalUI.Instance.standStack.Peek ();

						foreach (GameObject go in ConditionalUI.Instance.standStack) {
								Debug.Log ("stack elements : " + go.tag);
						}
						GameObject target;
						if (s.tag == "betSlot1") {
								target = Slots.Instance.CardSlot [0];
								Instance.target = target;
						}
						else if (s.tag == "betSlot2") {
								target = Slots.Instance.CardSlot [1];
								Instance.target = target;
						}
						else if (s.tag == "betSlot3") {
								target = Slots.Instance.CardSlot [2];
								Instance.target = target;
						}
										
						ConditionalUI.Instance.BetHighLight (s);
						CoinsAnimations.Instance.target = s;

						// The turn pointer moves once the scheduled deal has finished, that is,
						// after the time DealCards_Initially built up in delay.
						ConditionalUI.Instance.OnStandClick ();
						Delayed.Function (() => {
								TurnChange.Instance.changeTurnPointer ();
						}, Instance.delay);
						ConditionalUI.Instance.prevSelectedSlot = s;
				}

		}
			private void NotHitPointvalueCheck()
			{
				// indexOfSlot counts from 1, so slot 1 reads slotHandValue[0]. A value of 21 or
				// more stands the hand and moves the turn on. int.Parse throws on a value that is
				// not a number, such as "BJ".
				if (SFSBlackJack.Instance.indexOfSlot == 1) {
							if (int.Parse (BlackJackStatics.Instance.slotHandValue [0]) >= 21){
								ConditionalUI.Instance.OnStandClick ();
								TurnChange.Instance.changeTurnPointer ();
							}
					} else if (SFSBlackJack.Instance.indexOfSlot == 2) {
							// Only the hand value text of slots 2 and 3 is capped at size 48.
							Slots.Instance.slotHandValue [1].resizeTextMaxSize = 48;
				    			if (int.Parse (BlackJackStatics.Instance.slotHandValue [1]) >= 21){
								ConditionalUI.Instance.OnStandClick ();
								TurnChange.Instance.changeTurnPointer ();
							}
					} else if (SFSBlackJack.Instance.indexOfSlot == 3) {
							Slots.Instance.slotHandValue [2].resizeTextMaxSize = 48;
				   			if (int.Parse (BlackJackStatics.Instance.slotHandValue [2]) >= 21){
								ConditionalUI.Instance.OnStandClick ();
								TurnChange.Instance.changeTurnPointer ();
							}
					}		
			}

		/// <summary>
		/// Shows each qualifying slot's insurance popup for one second, one after another. The
		/// total run time matches the 1, 2 or 3 s waits set by the callers.
		/// </summary>
		IEnumerator Insurance (){
			for (int i = 0; i < 3; i++) {
						if(CoinsAnimations.Instance.betTotalAmount[i] > 0 && BlackJackStatics.Instance.insuranceAmt[i] > 0){
							PopUps.Instance.ShowInsurancePoPUp (i);
							yield return new WaitForSeconds (1f);
							PopUps.Instance.DisableInsurancePoPUp (i);
						}
			}
		}

		/// <summary>
		/// Same pattern for even money: one second per slot that has a bet and even-money status.
		/// </summary>
		IEnumerator EvenMoney(){
			for (int i = 0; i < 3; i++) {
				if(CoinsAnimations.Instance.betTotalAmount[i] > 0 &&	BlackJackStatics.Instance.evenMoneyStatus[i]){
					PopUps.Instance.ShowEvenMoneyPoPUp (i);
					yield return new WaitForSeconds (1f);
					PopUps.Instance.DisableEvenMoneyPoPUp (i);
				}
			}
		}

		}
}
