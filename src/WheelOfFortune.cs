/*
 * Runs a bonus wheel. Setup lays out as many win amounts as there are both amounts and label
 * children, then opens the wheel. Spin picks a random amount and turns the wheel until it settles
 * on that amount's angle, then credits the amount to the machine's current bet and to the user's
 * funds. Close plays the closing animation, and OnFinished hides the wheel and asks the machine to
 * check bonus games.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class WheelOfFortune:MonoBehaviour
{
	public SlotMachine machine;
	public Transform wheelPivot;
	public AnimationCurve[] speedCurves;
	public AnimationCurve stopCurve;
	public Vector2 spinTimeRange;

	
	public float speed = 1;
	public Transform winAmtsParent;
	public double[] winAmounts;
	public Material winAmountsBgMat;
	public TextEffectIncrement winTextEffect;
	public GameAct openAnim;
	public GameAct closeAnim;
	public GameAct winAnim;
	public Button spinButton;

	public AudioSource bgAudio;
	public AudioSource spinAudio;
	public AudioSource winAudio;
	public AudioSource endAudio;


	void OnEnable()
	{
		Setup();
		spinButton.onClick.AddListener(Spin);
	}

	void OnDisable()
	{
		spinButton.onClick.RemoveListener(Spin);		
	}

	public void Setup()
	{
		float l = (winAmounts.Length < winAmtsParent.childCount) ? winAmounts.Length :  winAmtsParent.childCount;

		for (int i = 0; i < l; i++) 
		{
			winAmtsParent.GetChild(i).GetComponent<Text>().text = "$ " + FormattedString.FromDouble( winAmounts[i], true, false);
			// Labels are spread evenly clockwise: with 8 labels, label 2 sits at -360 * 2/8 = -90
			// degrees. Because l is a float, i / l is not integer division.
			winAmtsParent.GetChild(i).localEulerAngles = new Vector3(0, 0, (-360) * (i / l));
			winAmtsParent.GetChild(i).gameObject.SetActive(true);
		}

		for (int i = (int)l; i < winAmtsParent.childCount; i++) {
			winAmtsParent.GetChild(i).gameObject.SetActive(false);
		}
		
		winAmountsBgMat.SetTextureScale("_MainTex", new Vector2(l / 2f, 1));

		spinButton.interactable = true;

		gameObject.SetActive(true);
		openAnim.StartAct();
		bgAudio.Stop ();
		spinAudio.Stop ();
		winAudio.Stop ();
		endAudio.Stop ();

		bgAudio.Play ();
	}

	public void Spin()
	{
		// Stopping first means a repeated call restarts the spin instead of running two spins at
		// once.
		StopCoroutine("Spin_c");
		StartCoroutine("Spin_c");
	}

	IEnumerator Spin_c()
	{
		spinAudio.Play ();

		float te = 0;
		float t = UnityEngine.Random.Range(spinTimeRange.x, spinTimeRange.y);
		float aDel = 0;

		AnimationCurve speedCurve = speedCurves[UnityEngine.Random.Range(0, speedCurves.Length)];

		spinButton.interactable = false;
		
		int l = (winAmounts.Length);
		int targetWinAmountIndex = UnityEngine.Random.Range(0, l);
		double targetWinAmount = winAmounts[targetWinAmountIndex];

		// This is integer division, so with 8 amounts, index 3 gives 360 / 8 * 3 = 135 degrees.
		int targetAngle = 360 / l * targetWinAmountIndex;

		print("targetWinAmount " + targetWinAmount);
		print("targetAngle " + targetAngle);

		// The wheel keeps turning after the random spin time until its angle is within 1.25 frame
		// steps of the target. Because te is clamped at t, the final curve value keeps setting the
		// speed.
		while (te < t || Mathf.Abs((wheelPivot.localEulerAngles.z % 360) - targetAngle) > Mathf.Abs(aDel * 1.25f))
		{
			aDel = speed * speedCurve.Evaluate(te / t);

			wheelPivot.Rotate(0, 0, aDel);

			yield return null;
			te += Time.deltaTime;

			if (te > t)
				te = t;
		}

		te = 0;
		t = 2;

		while (te < t)
		{
			// Eases over 2 seconds from the target plus the last step size, shaped by stopCurve,
			// and then snaps exactly onto the target.
			wheelPivot.localEulerAngles = new Vector3(0, 0, targetAngle + aDel * stopCurve.Evaluate(te / t));

			yield return null;
			te += Time.deltaTime;
		}

		wheelPivot.localEulerAngles = new Vector3(0, 0, targetAngle);

		// Reads the amount back from the final angle, rounded to the nearest segment: at 135
		// degrees with 8 amounts, (135 + 22) / 45 = 3.49, which gives index 3.
		double winAmt = winAmounts[(int)((((wheelPivot.localEulerAngles.z % 360) + 180 / l) / (360 / l)) % l)];
		print("winAmt " + winAmt);

		machine.currentBet.totalAmtWon += winAmt;
		machine.userFunds += winAmt;
		winTextEffect.Set(0, winAmt);

		winAnim.StartAct();
		spinAudio.Stop ();
		bgAudio.Stop ();
		winAudio.Play ();
	}

	public void Close()
	{
		closeAnim.StartAct();
		winAudio.Stop ();
		endAudio.Play ();
	}
	
	public void OnFinished()
	{
		gameObject.SetActive(false);	

		machine.CheckBonusGames();
	}
}
