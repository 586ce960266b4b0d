/*
 * Handles a click on a chip button. Once dealing has begun, or while the balance is 0 or less,
 * clicks do nothing. Otherwise it plays a click sound, records the chip's value, and moves the
 * highlight and the selected prefab to this chip.
 */
using UnityEngine;
using UnityEngine.EventSystems;


namespace BlackJack
{
    public class CoinIPointer : MonoBehaviour, IPointerClickHandler
    {

        private static CoinIPointer instance;
        public static CoinIPointer Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<CoinIPointer>();
                }
                return instance;
            }
        }

        public GameObject coinHighLightPrefab;
        public GameObject coinPrefab;
        public GameObject initialPosOfCoins;

        public void OnPointerClick(PointerEventData pointerEventData)
        {
            if (!ConditionalUI.Instance.dealClick)
            {
                if (BlackJackStatics.real_money > 0)
                {
                    AudioPlayer.PlaySFX("BtnClick", 0f);
                    // The value comes from coinPrefab's tag through CoinValue, so a chip tagged
                    // 25Coin sets 10 and one tagged 100Coin sets 20.
                    CoinsAnimations.Instance.currentSelectedCoinAmount = CoinsAnimations.Instance.CoinValue(coinPrefab.tag);
                    Debug.Log(name + " Game Object Clicked!");
                    CoinHighlight.Instance.CoinHighlights(coinHighLightPrefab);
                    CoinHighlight.Instance.SetCoinprefab(coinPrefab);
                }
            }
        }
    }
}
