/*
 * Implements chip selection. Clicking a chip while placement is allowed makes it the static
 * selection and raises valueUpdated. Every enabled chip handles that event by turning its own
 * highlight on or off. The selected chip also copies its sprite onto the template used for placed
 * coins and plays a click.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace Baccarat
{
    public class Coins : MonoBehaviour, IPointerClickHandler
    {
        /// <summary>
        /// Subscribed in OnEnable and removed in OnDisable, so only enabled chips refresh their
        /// highlight.
        /// </summary>
        public static event System.Action valueUpdated;
        public static Coins coinInstance;
        public Sprite coinImage;
        public int value;
        public GameObject GameObjectToBeHighLighted;

        private void OnEnable()
        {
            valueUpdated += OnCoinsSeletected;
        }
        private void OnDisable()
        {
            valueUpdated -= OnCoinsSeletected;
        }

        public static Sprite selectedCoinImage 
        {
            get
            {
                if (coinInstance == null)
                    return null;
                else
                    return coinInstance.coinImage;
            }
        }

        /// <summary>
        /// With no chip chosen the value defaults to 1, while selectedCoinImage returns null.
        /// </summary>
        public static int selectedValue
        {
            get
            {
                if (coinInstance == null)
                    return 1;
                else
                    return coinInstance.value;
            }
        }

        public void OnPointerClick(PointerEventData pointerEventData)
        {

            if (GameUI._GameUIInstance.allowCoinInstance)
            {
                coinInstance = this;
                valueUpdated();
            }
        }
        public void OnCoinsSeletected()
        {
            // Each chip compares itself with the selection, so only the selected chip's highlight
            // stays on.
            GameObjectToBeHighLighted.SetActive(coinInstance != null && coinInstance == this);
            if (coinInstance != null && coinInstance == this)
            {
                // The bet template takes the chip's current Image sprite rather than its coinImage
                // field.
                GameUI._GameUIInstance.ObjectToBeInstantiate.GetComponent<Image>().sprite = coinInstance.GetComponent<Image>().sprite;
                if (!PlayerPrefs.HasKey("sound"))
                {
                    AudioPlayer.PlaySFX("generic-click", 0);
                }
            }
        }
    }
}
