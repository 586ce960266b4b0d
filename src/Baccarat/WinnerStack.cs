/*
 * Ends a dealt baccarat round in steps. declareWinner writes the server's win and balance into
 * GameUI and the shared balance fields when any area was bet, shows the winner banner, and starts
 * blink. blink toggles the winning area's image five times 0.3 s apart, plays the win or lose
 * sound, marks the round done, and hands startState to Delayed.Function. startState empties the
 * chip and card parents and resets GameUI's texts, buttons and flags. All three go through
 * GameUI._GameUIInstance and the static backendData values.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Baccarat
{
    /// <summary>
    /// Ends a dealt round: blinks the winning area, shows the win and play amounts and the balance
    /// the server gave, then clears the chips and cards and opens the table for the next round.
    /// </summary>
    public class WinnerStack : MonoBehaviour
    {
        /// <summary>
        /// Holds whichever WinnerStack was enabled most recently.
        /// </summary>
        public static WinnerStack _instanceWinnerStack;

        public GameObject PlayerBlink;
        public GameObject bankerBlink;
        public GameObject tieblink;
        public GameObject PlayerWin;
        public GameObject BankerWin;
        public GameObject winObejct;
        public GameObject playObject;

        private void OnEnable()
        {
            _instanceWinnerStack = this;
        }

        /// <summary>
        /// tempWinDeclare is "playerWin", "bankerWin" or "tie". The deal reply's amount is the
        /// balance after the round.
        /// </summary>
        public void declareWinner(string tempWinDeclare)
        {
            GameUI ui = GameUI._GameUIInstance;
            // If nothing was bet in any area, the win and balance texts keep their previous values
            // and no balance is stored.
            if (ui._playerAmount > 0 || ui._bankerAmount > 0 || ui._tieAmount > 0)
            {
                ui.playerWin.text = backendData.winamount.ToString();
                ui.playerBalance.text = backendData.amount.ToString();
                // The same post-round amount goes to UserStatics.realMoney and BaccaratBets, so
                // both hold the balance after the round.
                UserStatics.realMoney.Value = backendData.amount;
                BaccaratBets.setPlayerBalance = backendData.amount;
            }
            // A tie turns both banners off. Any other name also turns both off and gives a null
            // area, which blink skips.
            PlayerWin.SetActive(tempWinDeclare == "playerWin");
            BankerWin.SetActive(tempWinDeclare == "bankerWin");
            GameObject area = tempWinDeclare == "playerWin" ? PlayerBlink : tempWinDeclare == "bankerWin" ? bankerBlink : tempWinDeclare == "tie" ? tieblink : null;
            StartCoroutine(blink(area));
        }

        IEnumerator blink(GameObject blinkObject)
        {
            // The win and play panels appear only for a positive win; a zero win leaves them
            // hidden.
            if (backendData.winamount > 0)
            {
                winObejct.SetActive(true);
                playObject.SetActive(true);
            }
            // The sound plays only when PlayerPrefs has no "sound" key; any stored value silences
            // it.
            if (!PlayerPrefs.HasKey("sound"))
            {
                AudioPlayer.PlaySFX(backendData.winamount > 0 ? "you_win" : "you_lose", 0);
            }
            // Example: an image that starts enabled goes off, on, off, on, off over 1.5 s. One
            // that starts disabled ends on, which is why it is forced off after the loop.
            for (int i = 0; i < 5; i++)
            {
                if (blinkObject != null)
                {
                    blinkObject.GetComponent<Image>().enabled = !blinkObject.GetComponent<Image>().enabled;
                }
                yield return new WaitForSeconds(0.3f);
            }
            if (blinkObject != null)
            {
                blinkObject.GetComponent<Image>().enabled = false;
            }
            GameUI._GameUIInstance.winExecutedOnce = true;
            GameUI._GameUIInstance.redInfo.SetActive(false);
            GameUI._GameUIInstance.redSound.SetActive(false);
            Delayed.Function(startState, .3f);
        }

        /// <summary>
        /// Clears the table and unlocks it. As after a Clear once a round has been played, Repeat
        /// takes Deal's place until a chip is placed.
        /// </summary>
        public void startState()
        {
            GameUI ui = GameUI._GameUIInstance;
            // Every child of each chip parent is removed; Destroy is deferred to the end of the
            // frame, so the loop is not disturbed.
            foreach (Transform parent in new[] { ui.playerCoinParent, ui.bankerCoinParent, ui.tieCoinParent })
            {
                foreach (Transform chip in parent)
                {
                    Destroy(chip.gameObject);
                }
            }
            // A card slot can hold several children, and all of them are removed in both the
            // player and banker slots.
            foreach (GameObject slot in ui.playerCardParent)
            {
                foreach (Transform card in slot.transform)
                {
                    Destroy(card.gameObject);
                }
            }
            foreach (GameObject slot in ui.bankerCardParent)
            {
                foreach (Transform card in slot.transform)
                {
                    Destroy(card.gameObject);
                }
            }
            // The win amount and the win and play texts go back to zero; the balance text keeps
            // the value declareWinner set.
            backendData.winamount = 0;
            ui.playerWin.text = "0";
            ui.playText.text = "0";
            ui.PlayerScore.SetActive(false);
            ui.BankerScore.SetActive(false);
            PlayerWin.SetActive(false);
            BankerWin.SetActive(false);
            winObejct.SetActive(false);
            playObject.SetActive(false);
            ui.setMaskDisable();
            // InactiveObjects swaps the Double and Clear sprites and clears their flags but leaves
            // Deal visible, so Deal is hidden after it.
            ui.InactiveObjects();
            ui.allowCoinInstance = true;
            ui.timeStamp = true;
            ui.infoPanelAllowed = true;
            ui.Deal.SetActive(false);
            ui.Repeat.SetActive(true);
            ui.executeRepeat = true;
        }
    }
}
