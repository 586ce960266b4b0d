/*
 * Handles clicks on the repeat control: when GameUI allows repeat, it marks the UI as modified,
 * plays a click if a sound preference key exists, and places the last bets again.
 */
using System.Security.Principal;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BaccaratTimer
{
    public class RepeatScript : MonoBehaviour, IPointerClickHandler
    {
        public void OnPointerClick(PointerEventData pointerEventData)
        {
            if (GameUI._GameUIInstance.executeRepeat == true)
            {
                GameUI.modified = true;
                if (PlayerPrefs.HasKey("sound"))
                {
                    AudioPlayer.PlaySFX("generic-click");
                }
                BaccaratBets.OnRepeatBets();
                Debug.Log("InsideRepeat");

            }
        }
    }
}
