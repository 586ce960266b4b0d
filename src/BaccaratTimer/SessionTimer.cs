/*
 * Drives the betting countdown display and its no-more-bets effects through static wrappers that
 * forward to the single scene instance set in Awake. StartTimer starts every UIClock and plays the
 * place-your-bets call. SetRed turns the clocks red, briefly lowers the music and shows the
 * closed-betting text. RemoveRed turns the clocks yellow and restores the betting text. SetFire
 * and RemoveFire show or hide the redObjects.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace BaccaratTimer
{
    public class SessionTimer : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake. The static wrappers dereference it, so calling them before any
        /// SessionTimer has awoken throws.
        /// </summary>
        public static SessionTimer instance;

        public UIClock[] timerClocks;
        /// <summary>
        /// Optional; both text updates check it for null first.
        /// </summary>
        public Text PlayChips;

        public GameObject[] redObjects;
        public Color red;
        public Color yellow;

        public static string currentTime = string.Empty;

        public static void StartTimer(DateTime endTime)
        {
            instance.StartClocks(endTime);
        }

        public static void SetRed()
        {
            instance.SetRedEffect();
        }

        public static void RemoveRed()
        {
            instance.RemoveRedEffect();
        }
        public static void SetFire()
        {
            instance.SetFireEffect();
        }
        public static void RemoveFire()
        {
            instance.RemoveFireEffect();
        }

        private void Awake()
        {
            instance = this;
        }

        private void StartClocks(DateTime endTime)
        {
            for (int i = 0; i < timerClocks.Length; i++)
            {
                timerClocks[i].StartClock(endTime);
            }

            AudioPlayer.PlaySFX("placeyourbets");
        }

        private void SetRedEffect()
        {
            for (int i = 0; i < timerClocks.Length; i++)
            {
                timerClocks[i].text.color = red;
            }
            // Music drops to 0.05 for the no-more-bets call and is set to 0.1 one second later,
            // whatever its earlier volume was.
            AudioPlayer.instance.musicSource.volume = .05f;
            AudioPlayer.PlaySFX("nomorebets");
            Delayed.Function(() =>
            {
                AudioPlayer.instance.musicSource.volume = 0.1f;

            }, 1f);
            if (PlayChips != null)
            {
                PlayChips.text = "NO MORE PLAY";
            }
        }

        private void SetFireEffect()
        {
            for (int i = 0; i < redObjects.Length; i++)
            {
                redObjects[i].SetActive(true);
            }
        }

        private void RemoveRedEffect()
        {
            for (int i = 0; i < timerClocks.Length; i++)
            {
                timerClocks[i].text.color = yellow;
            }
            if (PlayChips != null)
            {
                PlayChips.text = "PLACE YOUR CHIPS";

            }
        }

        private void RemoveFireEffect()
        {
            for (int i = 0; i < redObjects.Length; i++)
            {

                redObjects[i].SetActive(false);
            }
        }
    }
}
