/*
 * Handles a click on the repeat control: when GameUI allows repeating, it plays a click sound
 * unless a "sound" preference key exists, then asks BaccaratBets to repeat the bets.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Baccarat
{
    public class RepeatScript : MonoBehaviour, IPointerClickHandler
    {
        public void OnPointerClick(PointerEventData pointerEventData)
        {
       
            if (GameUI._GameUIInstance.executeRepeat)
            {
                if (!PlayerPrefs.HasKey("sound"))
                    AudioPlayer.PlaySFX("generic-click", 0);
                BaccaratBets.OnRepeatBets();
            }
        }
    }
}
