/*
 * Handles the Clear button. When clearing is allowed, it plays a click, empties the bets, and
 * resets the table objects and masks. If a round has already been won, it also swaps Deal for
 * Repeat and sets the Double and Clear buttons to their inactive sprites.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Baccarat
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


            if (GameUI._GameUIInstance.executeClear)
            {


                // The click sound plays only when no "sound" key is stored.
                if (!PlayerPrefs.HasKey("sound"))
                {
                    AudioPlayer.PlaySFX("generic-click", 0);

                }
                BaccaratBets.OnClearBets();
                // The objects and masks are reset only when a Deal button is assigned.
                if (GameUI._GameUIInstance.Deal!=null)
                {
                    GameUI._GameUIInstance.InactiveObjects();
                    GameUI._GameUIInstance.setMaskDisable();
                }

                // After a completed round the table offers Repeat instead of Deal and sets
                // executeRepeat, while Double and Clear show inactive sprites.
                if (GameUI._GameUIInstance.winExecutedOnce)
                {
                    GameUI._GameUIInstance.Repeat.SetActive(true);
                    GameUI._GameUIInstance.Deal.SetActive(false);
                    GameUI._GameUIInstance.executeRepeat = true;
                    GameUI._GameUIInstance.Double.GetComponent<Image>().sprite = GameUI._GameUIInstance.DoubleInActiveSprite;
                    GameUI._GameUIInstance.Clear.GetComponent<Image>().sprite = GameUI._GameUIInstance.ClearInActiveSprite;

                }
            }
        }
    }
}
