/*
 * Shows and hides the blackjack result popups for three seats and the dealer. Each per-seat array
 * is indexed by seat 0 to 2. The win, insurance and even-money popups read their amounts from
 * BlackJackStatics.Instance at the same index at the moment they are shown. CleanPoPUps resets the
 * bust, win, push, house-win, amount and dealer popups, while the insurance and even-money popups
 * are hidden only by their own Disable methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUps : MonoBehaviour {



	/// <summary>
	/// Unity replaces this size with whatever is serialized in the Inspector; CleanPoPUps needs at
	/// least three entries in each array it loops over.
	/// </summary>
	public GameObject[] BustPopUp = new GameObject[3];
	public GameObject DealerBustPopUp;
	public GameObject[] WinningAnimation = new GameObject[3];
	public GameObject dealerWon;
	public GameObject[] HouseWinPoPUp = new GameObject[3];
	public GameObject[] pushPopUp = new GameObject[3];
	public GameObject[] WinningAmt = new GameObject[3];
	public GameObject[] insurancePopUp = new GameObject[3];
	public GameObject[] insuranceWonAmt = new GameObject[3];
	public GameObject[] EvenMoneyPoPUp = new GameObject[3];
	static PopUps instance;
	public static PopUps Instance
	{
		get
		{
			// The lookup repeats on every access while no PopUps is found. A destroyed instance
			// compares equal to null in Unity, so a fresh one is found after a scene change.
			if (instance == null)
				instance = FindObjectOfType<PopUps>();
			return instance;
		}
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void BustPopUps(int index) {
		BustPopUp [index].SetActive (true);
	}

	public void DealerBustPopUps() {
		DealerBustPopUp.SetActive (true);
	}

	public void DealersWon() {
		dealerWon.SetActive (true);
	}

	public void ShowWinniningAnimation(int index) {
		WinningAnimation [index].SetActive (true);
	}

	public void ShowWinAmount (int index) {
		// Reads the amount from BlackJackStatics for the same seat index. The popup is still
		// hidden when its text is written, so the search includes inactive objects.
		WinningAmt [index].GetComponentInChildren<Text>(true).text = "Winning Amt : $" + BlackJack.BlackJackStatics.Instance.winAmt [index].ToString();
		WinningAmt [index].SetActive (true);
	}

	public void PushPoPUp (int index) { 		

		pushPopUp [index].SetActive (true);
	}

	public void ShowHouseWins (int index) { 		

		HouseWinPoPUp [index].SetActive (true);
	}

	public void ShowInsurancePoPUp (int index) {
		// A won insurance writes its amount into the insuranceWonAmt popup; a lost one uses
		// insurancePopUp with fixed text.
		if (BlackJack.BlackJackStatics.Instance.insuranceWon [index]) {
            insuranceWonAmt[index].GetComponentInChildren<Text>(true).text = "Insurance Won : $" + BlackJack.BlackJackStatics.Instance.insuranceWonAmt[index];
			insuranceWonAmt [index].SetActive (true);
		} else {
			insurancePopUp [index].GetComponentInChildren<Text>(true).text = "Insurance Lost";
			insurancePopUp [index].SetActive (true);
		}
	}

	public void ShowEvenMoneyPoPUp (int index) {
		// An evenMoney value of 0 is shown as lost; any other value is shown as the amount won.
		if (BlackJack.BlackJackStatics.Instance.evenMoney [index] != 0) {
			EvenMoneyPoPUp [index].GetComponentInChildren<Text>(true).text = "BJ Won : $" + BlackJack.BlackJackStatics.Instance.evenMoney[index];
		} else {
			EvenMoneyPoPUp [index].GetComponentInChildren<Text>(true).text = "Even Money Lost!!";
		}
		EvenMoneyPoPUp [index].SetActive (true);
	}
	public void DisableEvenMoneyPoPUp (int index) {

		EvenMoneyPoPUp [index].SetActive (false);
	}

	public void DisableInsurancePoPUp (int index) {

		insurancePopUp [index].SetActive (false);
		insuranceWonAmt [index].SetActive (false);
	}

	public void ShowInsuranceAmount (int index) { 	

		// Without the includeInactive flag, the Text is found only while the popup and its Text
		// are already active.
		insuranceWonAmt [index].GetComponentInChildren<Text>().text = "Insurance Won "+BlackJack.BlackJackStatics.Instance.insuranceWonAmt[index];
		insuranceWonAmt [index].SetActive (true);
	}

	public void DisableShowInsuranceAmount (int index) { 	

		insuranceWonAmt [index].SetActive (false);
	}

	/// <summary>
	/// The fixed count of 3 matches the three seats.
	/// </summary>
	public void CleanPoPUps ()  {
		for (int i = 0; i < 3; i++)  {
			BustPopUp [i].SetActive (false);
			WinningAnimation [i].SetActive (false);
			pushPopUp [i].SetActive (false);
			WinningAmt [i].SetActive (false);
			HouseWinPoPUp [i].SetActive (false);
		}
		dealerWon.SetActive (false);
		DealerBustPopUp.SetActive (false);

	}

}
