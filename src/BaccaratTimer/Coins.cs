/*
 * Tracks which chip is selected. Clicking a chip while GameUI allows coin input stores it in the
 * static coinInstance and raises valueUpdated. Every enabled chip subscribes to that event in
 * OnEnable, so each one re-checks whether it is the selection and shows or hides its highlight.
 * The selected chip also copies its sprite onto GameUI's ObjectToBeInstantiate and plays the click
 * sound. The static accessors give other code the current chip.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BaccaratTimer
{
    public class Coins : MonoBehaviour, IPointerClickHandler
    {
        public static Coins coinInstance;
        public Sprite coinImage;
        public int value;
        public GameObject GameObjectToBeHighLighted;
        public static event Action valueUpdated;
        #region ACCESSORS

        public static Sprite selectedCoinImage
        {
            get
            {
                if (coinInstance == null)
                {
                    return null;
                }
                return coinInstance.coinImage;
            }
        }

        public static int selectedValue
        {
            get
            {
                // With no chip selected, the value falls back to 1, while selectedCoinImage
                // returns null.
                if (coinInstance == null)
                {
                    return 1;
                }
                return coinInstance.value;
            }
        }
        #endregion
        private void OnEnable()
        {
            valueUpdated += OnCoinsSeletected;
        }

        private void OnDisable()
        {
            valueUpdated -= OnCoinsSeletected;
        }

        public void OnPointerClick(PointerEventData pointerEventData)
        {
            if (GameUI._GameUIInstance.allowCoinInstance)
            {
                // The selection is stored before the event fires, so every handler compares
                // against the new chip.
                coinInstance = this;
                valueUpdated();
            }
        }
        public void OnCoinsSeletected()
        {
            GameObjectToBeHighLighted.SetActive(coinInstance != null && coinInstance == this);
            if (coinInstance != null && coinInstance == this)
            {
                GameUI._GameUIInstance.ObjectToBeInstantiate.GetComponent<Image>().sprite = coinInstance.GetComponent<Image>().sprite;
                if (PlayerPrefs.HasKey("sound"))
                {
                    AudioPlayer.PlaySFX("generic-click");
                }
            }
        }
    }
}
