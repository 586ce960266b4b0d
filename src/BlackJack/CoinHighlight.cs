/*
 * Keeps one coin highlight visible at a time and tells CoinsAnimations which coin is selected.
 * Start seeds the starting coin and its value, and later selections arrive through CoinHighlights
 * and SetCoinprefab from click handlers.
 */
using UnityEngine;
using UnityEngine.EventSystems;


namespace BlackJack
{
    public class CoinHighlight : MonoBehaviour
    {
        private static CoinHighlight instance;
        /// <summary>
        /// Found by a scene search on first access and cached after that.
        /// </summary>
        public static CoinHighlight Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<CoinHighlight>();
                }
                return instance;
            }
        }

        public GameObject startCoinPrefab;
        public GameObject prevSelectionCoin;

        private GameObject currentSelectedCoin;
        // Start is called before the first frame update
        void Start()
        {
            CoinsAnimations.Instance.coinPrefab = startCoinPrefab;
            CoinsAnimations.Instance.currentSelectedCoinAmount = CoinsAnimations.Instance.CoinValue(startCoinPrefab.tag);
        }

        // Update is called once per frame
        void Update()
        {

        }


        /// <summary>
        /// Hides the previous highlight, shows the new one and remembers it. Selecting the same
        /// object again hides it and then shows it again, so it stays visible.
        /// </summary>
        public void CoinHighlights(GameObject coinSelected)
        {
            currentSelectedCoin = coinSelected;

            if (prevSelectionCoin != null)
            {
                prevSelectionCoin.SetActive(false);
            }

            currentSelectedCoin.SetActive(true);
            prevSelectionCoin = currentSelectedCoin;

        }

        public void SetCoinprefab(GameObject coin)
        {
            CoinsAnimations.Instance.coinPrefab = coin;
        }



        /// <summary>
        /// Expects a highlight to be active. Once prevSelectionCoin is cleared, the next selection
        /// has nothing to hide.
        /// </summary>
        public void DisableHighLightCoin()
        {
            prevSelectionCoin.SetActive(false);
            prevSelectionCoin = null;
        }
    }
}
