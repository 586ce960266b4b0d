/*
 * Handles a click on the clear control. It acts only while GameUI's executeClear flag is true: it
 * plays the click sound when a "sound" preference key exists, whatever its value, and then clears
 * the bets through BaccaratBets. After that it adjusts the controls on the shared GameUI instance,
 * which must already be assigned before any click arrives.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using BaccaratTimer;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;

namespace BaccaratTimer
{
    public class ClearScript : MonoBehaviour, IPointerClickHandler
    {
        public static ClearScript _ClearScriptInsstance;
        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
        public void OnPointerClick(PointerEventData pointerEventData)
        {
            if (GameUI._GameUIInstance.executeClear == true)
            {
                if (PlayerPrefs.HasKey("sound"))
                {
                    AudioPlayer.PlaySFX("generic-click");
                }
                BaccaratBets.OnClearBets();
                if (GameUI._GameUIInstance.Deal)
                {
                    GameUI._GameUIInstance.InactiveObjects();
                    GameUI._GameUIInstance.setMaskDisable();
                }
                // Once a win has run, clearing turns on Repeat and sets the static modified flag.
                // DealScript sends bets only while that flag is true, so the next deal can send
                // the new totals.
                if (GameUI._GameUIInstance.winExecutedOnce)
                {
                    GameUI._GameUIInstance.Repeat.SetActive(true);
                    GameUI._GameUIInstance.Repeat.GetComponent<Image>().sprite = GameUI._GameUIInstance.RepeatSpriteSelection;
                    GameUI._GameUIInstance.executeRepeat = true;
                    GameUI.modified = true;
                    GameUI._GameUIInstance.Double.GetComponent<Image>().sprite = GameUI._GameUIInstance.DoubleInActiveSprite;
                    GameUI._GameUIInstance.Clear.GetComponent<Image>().sprite = GameUI._GameUIInstance.ClearInActiveSprite;
                }
            }
        }
    }
}
