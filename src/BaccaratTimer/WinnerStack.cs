/*
 * Shows the result of a baccarat round and resets the table for the next one. declareWinner asks
 * the server for recent results, shows the win amount and balance, and starts the blink coroutine
 * on the winning spot. blink plays a win or lose sound, flashes the spot, then schedules
 * startState, which destroys coin and card objects, resets texts and panels, and re-arms the
 * repeat button. The history reply fills up to seven WinnerGameObjectPositions slots with result
 * sprites, while adjustWinnerStack pushes a new sprite onto the front of that strip. State is
 * shared through GameUI._GameUIInstance and backendData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using Image = UnityEngine.UI.Image;
using TextMesh = UnityEngine.TextMesh;
using Object = UnityEngine.Object;

namespace BaccaratTimer
{
    public class WinnerStack : MonoBehaviour
    {
        /// <summary>
        /// Assigned in OnEnable, so it refers to the most recently enabled WinnerStack.
        /// </summary>
        public static WinnerStack _instanceWinnerStack;

        public GameObject PlayerBlink;
        public GameObject bankerBlink;
        public GameObject tieblink;
        public Sprite playerWin;
        public Sprite bankerWin;
        public Sprite tieWin;
        Sprite sprite;

        public AudioClip You_win;
        public AudioClip You_lose;
        AudioSource You_win_source;

        private void OnEnable()
        {
            _instanceWinnerStack = this;
        }
        private void Start()
        {
            // All three blink images start hidden, and blink toggles them from this hidden state.
            PlayerBlink.GetComponent<Image>().enabled = false;
            bankerBlink.GetComponent<Image>().enabled = false;
            tieblink.GetComponent<Image>().enabled = false;
        }

        public void declareWinner(string tempWinDeclare)
        {
            // The history request is asynchronous. Its reply is handled in
            // LastGameWinHandlerSuccess, separately from the display steps below.
            BaccaratHandlers.LastGameWinHandler(GameStatics.BaccaratTimer_Client_Id, GameStatics.BaccaratTimer_Id, LastGameWinHandlerSuccess, LastGameWinHandlerFailure);
            // Amounts are copied from backendData only when at least one of the player, banker or
            // tie bets is positive. With no bets, both texts are left as they are.
            if (GameUI._GameUIInstance._playerAmount > 0 || GameUI._GameUIInstance._bankerAmount > 0 || GameUI._GameUIInstance._tieAmount > 0)
            {
                GameUI._GameUIInstance.playerWin.text = backendData.winamount.ToString();
                GameUI._GameUIInstance.playerBalance.text = backendData.amount.ToString();
            }

            // Only "playerWin", "bankerWin" and "tie" start a blink, and only a blink leads on to
            // startState. "tie" flashes its spot without activating a GameUI win panel.
            if (tempWinDeclare == "playerWin")
            {
                StartCoroutine(blink(PlayerBlink));
                GameUI._GameUIInstance.PlayerWin.SetActive(true);


            }
            else if (tempWinDeclare == "bankerWin")
            {
                StartCoroutine(blink(bankerBlink));
                GameUI._GameUIInstance.BankerWin.SetActive(true);

            }
            else if (tempWinDeclare == "tie")
            {
                StartCoroutine(blink(tieblink));

            }

        }

        /// <summary>
        /// Inserts sprite at position 0 and moves older sprites up by one, with i as the highest
        /// index to fill; that position is also made visible. For i = 3, positions 3, 2 and 1 take
        /// the sprites of 2, 1 and 0, then position 0 gets the new sprite. i must be a valid index
        /// into WinnerGameObjectPositions.
        /// </summary>
        public void adjustWinnerStack(int i, Sprite sprite)
        {


            GameUI._GameUIInstance.WinnerGameObjectPositions[i].SetActive(true);

            // Walks downward so each sprite is copied before its own slot is overwritten. The loop
            // leaves i at 0 for the assignment that follows.
            for (; i > 0; i--)
            {
                int j = i - 1;
                GameUI._GameUIInstance.WinnerGameObjectPositions[i].GetComponent<Image>().sprite = GameUI._GameUIInstance.WinnerGameObjectPositions[j].GetComponent<Image>().sprite;
            }


            GameUI._GameUIInstance.WinnerGameObjectPositions[i].GetComponent<Image>().sprite = sprite;

        }


        IEnumerator blink(GameObject blinkObject)
        {
            Debug.Log("backendData.winamount---------------------------------" + backendData.winamount);

            // Win or loss is decided by backendData.winamount alone: above 0 shows the win and
            // play panels with their amounts, while 0 or less only plays the lose sound.
            if (backendData.winamount > 0)
            {
                GameUI._GameUIInstance.winObejct.SetActive(true);
                GameUI._GameUIInstance.playObject.SetActive(true);

                GameUI._GameUIInstance.winObjectText.text = backendData.winamount.ToString();
                GameUI._GameUIInstance.playObjectText.text = GameUI._GameUIInstance.playText.text;

                if (PlayerPrefs.HasKey("sound"))
                {
                    AudioPlayer.PlaySFX("you_win");
                }
            }
            else
            {
                if (PlayerPrefs.HasKey("sound"))
                {
                    AudioPlayer.PlaySFX("you_lose");
                }
            }

            // waitTime passes 2, 1.5, 1, 0.5 and 0 before the check fails at -0.5. That gives five
            // toggles 0.3 s apart, about 1.5 s of blinking. Five toggles from hidden leave the
            // image shown, so it is hidden explicitly afterwards.
            float waitTime = 2;
            while(waitTime >= 0)
            {
                waitTime -= 0.5f;
                blinkObject.GetComponent<Image>().enabled = !blinkObject.GetComponent<Image>().enabled;
                yield return new WaitForSeconds(0.3f);
            }

            
            blinkObject.GetComponent<Image>().enabled = false;
            GameUI._GameUIInstance.winExecutedOnce = true;
            // startState runs 0.3 s later, while the red info and sound objects below are hidden
            // immediately.
            Delayed.Function(() =>
            {
                startState();

            }, .3f);
            GameUI._GameUIInstance.redInfo.SetActive(false);
            GameUI._GameUIInstance.redSound.SetActive(false);
        }

        /// <summary>
        /// Stores the reply in backendData and paints the history strip, putting entry i at
        /// position i for at most seven entries. Strings other than the three known results leave
        /// their position unchanged, as do positions beyond the reply's length.
        /// </summary>
        private void LastGameWinHandlerSuccess(Sfs2X.Entities.Data.SFSObject objOut, Sfs2X.Entities.Room room)
        {

            backendData.lastGameWin_dbresult = objOut.GetBool("dbResult");
            backendData.lastGameWin_message = objOut.GetUtfString("message");

            backendData.gameWins = objOut.GetUtfStringArray("gameWins");

            if (backendData.gameWins.Length > 0)
            {
                for (int i = 0; i < 7 && i < backendData.gameWins.Length; i++)
                {
                    if (backendData.gameWins[i] == "playerWin")
                    {
                        GameUI._GameUIInstance.WinnerGameObjectPositions[i].GetComponent<Image>().sprite = playerWin;
                        GameUI._GameUIInstance.WinnerGameObjectPositions[i].SetActive(true);
                    }

                    if (backendData.gameWins[i] == "bankerWin")
                    {
                        GameUI._GameUIInstance.WinnerGameObjectPositions[i].GetComponent<Image>().sprite = bankerWin;
                        GameUI._GameUIInstance.WinnerGameObjectPositions[i].SetActive(true);
                    }

                    if (backendData.gameWins[i] == "tie")
                    {
                        GameUI._GameUIInstance.WinnerGameObjectPositions[i].GetComponent<Image>().sprite = tieWin;
                        GameUI._GameUIInstance.WinnerGameObjectPositions[i].SetActive(true);
                    }
                }
            }
        }

        private void LastGameWinHandlerFailure(string error)
        {
            Debug.Log("LastGameWinHandlerFailure-------------->" + error);
        }

        /// <summary>
        /// Returns the table to its betting state by removing chips and dealt cards, zeroing the
        /// win and play texts, hiding scores and result panels, and re-enabling coin placement.
        /// </summary>
        public void startState()
        {

            if (GameUI._GameUIInstance.playerCoinParent.transform.childCount > 0)
            {

                // Unity's Destroy takes effect at the end of the frame, so childCount stays
                // constant here and every child is reached by index.
                for (int i = 0; i < GameUI._GameUIInstance.playerCoinParent.transform.childCount; i++)
                {
                    Destroy(GameUI._GameUIInstance.playerCoinParent.transform.GetChild(i).gameObject);

                }
            }
            if (GameUI._GameUIInstance.bankerCoinParent.transform.childCount > 0)
            {

                for (int i = 0; i < GameUI._GameUIInstance.bankerCoinParent.transform.childCount; i++)
                {
                    Destroy(GameUI._GameUIInstance.bankerCoinParent.transform.GetChild(i).gameObject);

                }
            }

            if (GameUI._GameUIInstance.tieCoinParent.transform.childCount > 0)
            {

                for (int i = 0; i < GameUI._GameUIInstance.tieCoinParent.transform.childCount; i++)
                {
                    Destroy(GameUI._GameUIInstance.tieCoinParent.transform.GetChild(i).gameObject);

                }
            }



            if (GameUI.PlayerCardIndex != null && GameUI.PlayerCardIndex.Length > 0)
            {
                Debug.Log("-----------------GameUI._GameUIInstance.playerCardParent .Length----------------" + GameUI._GameUIInstance.playerCardParent.Length);
                Debug.Log("-----------------GameUI._GameUIInstance.PlayerCardIndex .Length----------------" + GameUI.PlayerCardIndex.Length);

                // Indexes playerCardParent by the length of PlayerCardIndex, so playerCardParent
                // needs at least that many entries. Only the first child of each card parent is
                // removed; the banker loop below works the same way.
                for (int i = 0; i < GameUI.PlayerCardIndex.Length; i++)
                {
                    if (GameUI._GameUIInstance.playerCardParent[i].transform.childCount > 0)
                    {
                        Destroy(GameUI._GameUIInstance.playerCardParent[i].transform.GetChild(0).gameObject);

                    }
                    else
                    {
                        Debug.Log("iiiiiiiiiiiiiiiiiiiiiiiiiii");
                    }


                }
            }
            if (GameUI.BankerCardIndex != null && GameUI.BankerCardIndex.Length > 0)
            {
                Debug.Log("-----------------GameUI._GameUIInstance.bankerCardParent .Length----------------" + GameUI._GameUIInstance.bankerCardParent.Length);
                Debug.Log("-----------------GameUI._GameUIInstance.BankerCardIndex .Length----------------" + GameUI.BankerCardIndex.Length);

                for (int i = 0; i < GameUI.BankerCardIndex.Length; i++)
                {
                    if (GameUI._GameUIInstance.bankerCardParent[i].transform.childCount > 0)
                    {

                        Destroy(GameUI._GameUIInstance.bankerCardParent[i].transform.GetChild(0).gameObject);
                    }
                    else
                    {
                        Debug.Log("iiiiiiiiiiiiiiiiiiiiiiiiiii");
                    }
                }
            }

            backendData.winamount = 0;
            GameUI._GameUIInstance.playerWin.text = "0";
            GameUI._GameUIInstance.playText.text = "0";

            GameUI._GameUIInstance.PlayerScore.SetActive(false);
            GameUI._GameUIInstance.PlayerScoreText.enabled = false;
            GameUI._GameUIInstance.BankerScore.SetActive(false);
            GameUI._GameUIInstance.BankerScoreText.enabled = false;
            GameUI._GameUIInstance.allowCoinInstance = true;
            GameUI._GameUIInstance.setMaskDisable();

           

            GameUI._GameUIInstance.PlayerWin.SetActive(false);
            GameUI._GameUIInstance.BankerWin.SetActive(false);
            GameUI._GameUIInstance.winObejct.SetActive(false);
            GameUI._GameUIInstance.playObject.SetActive(false);

            GameUI._GameUIInstance.reInitialise();

            // The repeat button is always shown with the inactive sprite first. It switches to the
            // selectable sprite, and executeRepeat is set, only when
            // BaccaratBets.saveLastBetsAmount is positive.
            GameUI._GameUIInstance.Repeat.SetActive(true);
            GameUI._GameUIInstance.Repeat.GetComponent<UnityEngine.UI.Image>().sprite = GameUI._GameUIInstance.RepeatInActiveSprite;
            if (BaccaratBets.saveLastBetsAmount > 0)
            {            
               GameUI._GameUIInstance.Repeat.GetComponent<Image>().sprite = GameUI._GameUIInstance.RepeatSpriteSelection;
                GameUI._GameUIInstance.executeRepeat = true;

            }
        }

    }
}
