/*
 * Doubles the current bets through BaccaratBets on click while GameUI's executeDoble is true, then
 * plays the click sound if the "sound" key exists.
 */
using BaccaratTimer;
using UnityEngine;
using UnityEngine.EventSystems;

namespace BaccaratTimer
{
    public class DoubleScript : MonoBehaviour, IPointerClickHandler
    {
        public void OnPointerClick(PointerEventData pointerEventData)
        {
            if (GameUI._GameUIInstance.executeDoble == true)
            {
                BaccaratBets.OnDoubleBets();
                if (PlayerPrefs.HasKey("sound"))
                {
                    AudioPlayer.PlaySFX("generic-click");
                }
            }
        }
    }
}
