/*
 * Turns a click on a blackjack bet slot into a bet. This happens when dealing hasn't started, the
 * balance is positive and the selected coin fits within it. It then plays a sound, flags that a
 * bet exists, points coin and card destinations at this slot's index and starts the coin
 * animation. A coin larger than the balance shows the insufficient-amount panel instead; other
 * cases do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace BlackJack
{
    public class BetSlotsIPointer : MonoBehaviour, IPointerClickHandler
    {
        public int betSlotIndex;


        public void OnPointerClick(PointerEventData pointerEventData)
        {
            if (ConditionalUI.Instance.dealClick == false && BlackJackStatics.real_money > 0 && CoinsAnimations.Instance.currentSelectedCoinAmount <= BlackJackStatics.real_money)
            {
                AudioPlayer.PlaySFX("bet");
                BlackJackStatics.Instance.Yes_Bet = true;
                Debug.Log("Bet is selected");
                Slots.Instance.SetCoinAndCardDestination(betSlotIndex);
                CoinsAnimations.Instance.CoinTravel();

            }
            else if (CoinsAnimations.Instance.currentSelectedCoinAmount > BlackJackStatics.real_money)
            {
                Debug.Log("CoinsAnimations.Instance.currentSelectedCoinAmount > BlackJackStatics.real_money");
                ConditionalUI.Instance.InSufficientAmount.SetActive(true);
            }
        }
    }
}
