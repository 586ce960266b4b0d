/*
 * Handles the Double button. While executeDoble is set, it doubles the current bets through
 * BaccaratBets and plays a click unless the "sound" key is stored.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Baccarat
{
    public class DoubleScript : MonoBehaviour, IPointerClickHandler
    {
        public void OnPointerClick(PointerEventData pointerEventData)
        {
            if (GameUI._GameUIInstance.executeDoble)
            {
                BaccaratBets.OnDoubleBets();
                if (!PlayerPrefs.HasKey("sound"))
                {
                    AudioPlayer.PlaySFX("generic-click", 0);

                }
            }
        }
    }
}
