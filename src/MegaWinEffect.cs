/*
 * Shows the mega-win object titled "MEGA WIN" and hands the won amount, as a float, to its text
 * effect; Stop hides it.
 */
using UnityEngine;

public class MegaWinEffect : MonoBehaviour 
{
	public TextEffectSeparated	titleTextEff;
	public TextEffectIncrement	winAmtTextEff;

	public void Begin(double amtWon)
	{
		titleTextEff.Set("MEGA WIN",0f);
		winAmtTextEff.Set(0,(float)amtWon,0);
		gameObject.SetActive(true);
	}
	public void Stop()
	{
		gameObject.SetActive(false);
	}
}
