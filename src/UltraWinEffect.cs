/*
 * Shows the ultra-win object with the amount rounded to a whole number after a dollar sign, so
 * 1234.6 becomes "$1235"; Stop hides it.
 */
using UnityEngine;

public class UltraWinEffect : MonoBehaviour 
{
	public TextEffectSeparated	winAmtTextEff;

	public void Begin(double amtWon)
	{
        winAmtTextEff.Set("$" + amtWon.ToString("0"),0f);
		gameObject.SetActive(true);
	}
	public void Stop()
	{
		gameObject.SetActive(false);
	}
}
