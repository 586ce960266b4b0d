/*
 * Shows the big-win object and hands the won amount, as a float, to its text effect; Stop hides
 * it.
 */
using UnityEngine;

public class BigWinEffect : MonoBehaviour 
{
	public TextEffectIncrement winAmtTextEff;

	public void Begin(double amtWon)
	{
		winAmtTextEff.Set(0,(float)amtWon,0);
		gameObject.SetActive(true);
	}
	public void Stop()
	{
		gameObject.SetActive(false);
	}
}
