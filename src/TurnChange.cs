/*
 * Keeps the hand-value labels and turn pointers of the three player slots in step with the shared
 * blackjack state. Start seeds each slot value with "0". Update copies the values from
 * BlackJackStatics into the Slots text every frame, and changeTurnPointer marks the slot named by
 * the current card target's tag as having the turn. Pointer arrays, hand values, bets and
 * splitDone flags share indexes 0 to 2 for the left, middle and right slots.
 */
using UnityEngine;
using UnityEngine.UI;
using BlackJack;

public class TurnChange : MonoBehaviour {

	private static TurnChange instance = null;
	/// <summary>
	/// Lazily finds the scene's TurnChange on first access and caches it.
	/// </summary>
	public static TurnChange Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<TurnChange>();
			}

			return instance;
		}
	}
	
	
	
	public GameObject[] turnPointer = new GameObject[3];
	public GameObject dealerHandValue;
	public Sprite turnSprite, NonturnSprite;
	int value;
	// Use this for initialization
	void Start () {
		BlackJack.BlackJackStatics.Instance.slotHandValue[0] = "0";
		BlackJack.BlackJackStatics.Instance.slotHandValue[1] = "0";
		BlackJack.BlackJackStatics.Instance.slotHandValue[2] = "0";
	}
	
	// Update is called once per frame
	void Update () {
		 // A numeric value is shown only when it is non-zero, so "0" leaves the previous text,
		 // while any non-numeric string is shown as is. For example "15" shows 15 and "0" changes
		 // nothing; slots 1 and 2 below follow the same rule.
		 if(int.TryParse(BlackJack.BlackJackStatics.Instance.slotHandValue[0], out value))
		 {
			if(int.Parse(BlackJack.BlackJackStatics.Instance.slotHandValue[0]) != 0)
				BlackJack.Slots.Instance.slotHandValue[0].text = BlackJack.BlackJackStatics.Instance.slotHandValue[0];
		 }
		 else{
			 BlackJack.Slots.Instance.slotHandValue[0].text = BlackJack.BlackJackStatics.Instance.slotHandValue[0];
		 }

		 if(int.TryParse(BlackJack.BlackJackStatics.Instance.slotHandValue[1], out value))
		 {
			if(int.Parse(BlackJack.BlackJackStatics.Instance.slotHandValue[1]) != 0)
		  		BlackJack.Slots.Instance.slotHandValue[1].text = BlackJack.BlackJackStatics.Instance.slotHandValue[1];
		 }
		 else{
			 BlackJack.Slots.Instance.slotHandValue[1].text = BlackJack.BlackJackStatics.Instance.slotHandValue[1];
		 }

		  if(int.TryParse(BlackJack.BlackJackStatics.Instance.slotHandValue[2], out value))
		 {
			if(int.Parse(BlackJack.BlackJackStatics.Instance.slotHandValue[2]) != 0)
		  		BlackJack.Slots.Instance.slotHandValue[2].text = BlackJack.BlackJackStatics.Instance.slotHandValue[2];
		 }
		 else{
			 BlackJack.Slots.Instance.slotHandValue[2].text = BlackJack.BlackJackStatics.Instance.slotHandValue[2];
		 }
		 
	}

	/// <summary>
	/// Does nothing when the card target is null. Slots whose splitDone flag is set are skipped and
	/// keep their current sprite.
	/// </summary>
	public void changeTurnPointer(){

		
		// Tag playerSlot_Left gives slot 0 the turn sprite, Middle gives it to slot 1 and Right to
		// slot 2; the other two slots get the non-turn sprite.
		if(BlackJack.CardAnimPositions.Instance.target!=null && BlackJack.CardAnimPositions.Instance.target.tag == "playerSlot_Left"){
		
			if(!BlackJack.BlackJackStatics.Instance.splitDone[0]){
				turnPointer[0].GetComponent<Image>().sprite = turnSprite;
  
			}
			if(!BlackJack.BlackJackStatics.Instance.splitDone[1]){
				turnPointer[1].GetComponent<Image>().sprite = NonturnSprite;
			}
			if(!BlackJack.BlackJackStatics.Instance.splitDone[2]){
				turnPointer[2].GetComponent<Image>().sprite = NonturnSprite;
			}

		}else if(BlackJack.CardAnimPositions.Instance.target!=null && BlackJack.CardAnimPositions.Instance.target.tag == "playerSlot_Middle"){
			if(!BlackJack.BlackJackStatics.Instance.splitDone[0]){
				turnPointer[0].GetComponent<Image>().sprite = NonturnSprite;
  
			}
			if(!BlackJack.BlackJackStatics.Instance.splitDone[1]){
				turnPointer[1].GetComponent<Image>().sprite = turnSprite;
			}
			if(!BlackJack.BlackJackStatics.Instance.splitDone[2]){
				turnPointer[2].GetComponent<Image>().sprite = NonturnSprite;
			}
				

		}else if(BlackJack.CardAnimPositions.Instance.target!=null && BlackJack.CardAnimPositions.Instance.target.tag == "playerSlot_Right"){
			if(!BlackJack.BlackJackStatics.Instance.splitDone[0]){
				turnPointer[0].GetComponent<Image>().sprite = NonturnSprite;
  
			}
			if(!BlackJack.BlackJackStatics.Instance.splitDone[1]){
				turnPointer[1].GetComponent<Image>().sprite = NonturnSprite;
			}
			if(!BlackJack.BlackJackStatics.Instance.splitDone[2]){
				turnPointer[2].GetComponent<Image>().sprite = turnSprite;
			}

		}
		
		// Shows the pointer of each slot that has a positive bet total and no split done; pointers
		// are only switched on here, never off.
		if(BlackJack.CardAnimPositions.Instance.target!=null){
			if(BlackJack.CoinsAnimations.Instance.betTotalAmount[0] > 0 && !BlackJack.BlackJackStatics.Instance.splitDone[0])
				turnPointer[0].SetActive(true);

			if(BlackJack.CoinsAnimations.Instance.betTotalAmount[1] > 0 && !BlackJack.BlackJackStatics.Instance.splitDone[1])		   
				turnPointer[1].SetActive(true);

			if(BlackJack.CoinsAnimations.Instance.betTotalAmount[2] > 0 && !BlackJack.BlackJackStatics.Instance.splitDone[2])
				turnPointer[2].SetActive(true);
		}
		
		
		

	}

	/// <summary>
	/// Hides all three pointers through the cached Instance rather than through this object.
	/// </summary>
	public void DisablePointers()
	{
		Instance.turnPointer[0].SetActive(false);
		Instance.turnPointer[1].SetActive(false);
		Instance.turnPointer[2].SetActive(false);
	}

    /// <summary>
    /// Resets all three sprites to the non-turn look without changing which pointers are visible.
    /// </summary>
    public void NonTurnPointersWinner()
    {
		turnPointer[0].GetComponent<Image>().sprite = NonturnSprite;
			turnPointer[1].GetComponent<Image>().sprite = NonturnSprite;
			turnPointer[2].GetComponent<Image>().sprite = NonturnSprite;
	}

	
}
