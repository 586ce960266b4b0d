/*
 * Turns a click on a betting area into BaccaratBets.OnAddBet for its betType. It does this only
 * while GameUI allows coin input and Coins has a selected chip; with no chip it logs and returns.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace BaccaratTimer
{
    public class CoinAnimations : MonoBehaviour, IPointerClickHandler
    {
        public static CoinAnimations _CoinAnimationsInstance;
        public BetType betType;
        public void OnPointerClick(PointerEventData pointerEventData)
        {
            if (GameUI._GameUIInstance.allowCoinInstance)
            {
                if (Coins.coinInstance == null)
                {
                    Debug.Log("don't have instance__");
                    return;
                }
                BaccaratBets.OnAddBet(betType);
            }

        }
    }
}
