/*
 * Handles clicks on a betting area. While coins may be placed and a chip is selected, it plays the
 * bet sound and adds a bet of this area's betType.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace Baccarat
{
    public class CoinAnimations : MonoBehaviour, IPointerClickHandler
    {
        public static CoinAnimations _CoinAnimationsInstance;
        public BetType betType;
        public void OnPointerClick(PointerEventData pointerEventData)
        {

            if (GameUI._GameUIInstance.allowCoinInstance)
            {
                // Without a selected chip the click is ignored, even though Coins.selectedValue
                // would fall back to 1.
                if (Coins.coinInstance == null)
                {
                    Debug.Log("don't have instance__");
                    return;
                }
                    if (!PlayerPrefs.HasKey("sound"))
                    {
                        AudioPlayer.PlaySFX("bet", 0);

                    }
                    BaccaratBets.OnAddBet(betType);
            }
        }
      
    }
}
