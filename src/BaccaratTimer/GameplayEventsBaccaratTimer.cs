/*
 * Manages this scene's SmartFox connection. On Start it switches to the BaccaratTimer zone under a
 * "gameZone" loading entry, and while enabled it listens for lost connections so it can reconnect.
 * A failed zone switch clears that entry and shows a popup whose button loads the login scene.
 * After a reconnect and login succeed, the static Connected event notifies subscribers. On quit it
 * logs out and disconnects.
 */
using BaccaratTimer;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace BaccaratTimer
{
    public class GameplayEventsBaccaratTimer : MonoBehaviour
    {
        public static event Action Connected;
        private void OnEnable()
        {
            SFS.ConnectionToServerLost += OnSFSConnectionLost;
        }

        private void OnDisable()
        {
            SFS.ConnectionToServerLost -= OnSFSConnectionLost;
        }

        void Start()
        {
            SFSConnect();
        }

        public void SFSConnect()
        {
            // This key must match the one removed in both callbacks, or the indicator stays up.
            LoadingIndicator.StaticInstance.AddProccess("gameZone");
            SFS.SwitchZone(GameStatics.BaccaratTimerZone, OnSFSConnection, OnSFSConnectionFail);
        }

        void OnSFSConnection()
        {
            LoadingIndicator.StaticInstance.RemoveProccess("gameZone");
        }

        void OnSFSConnectionFail(string error)
        {

            Debug.Log("---------------------------i am CAUGHT!!!!!!!!!!!!!!!!!!!!!!!");
            LoadingIndicator.StaticInstance.RemoveProccess("gameZone");

            Popup.Show("Error", "Failed to connect server, please login again.", "Login", () =>
            {
                LoadingIndicator.StaticInstance.AddProccess("login_g");
                SceneManager.LoadSceneAsync(GameStatics.LoginScene);
            });

        }

        void OnSFSConnectionLost(string error)
        {
            Debug.Log("connection to server lost!");
            // When PlayerDisconnected is 1, no reconnection is tried and the loss is only logged.
            if (GameStatics.PlayerDisconnected == 1)
            {
                return;
            }
            // The "reCon_g" entry is removed before being added again, because every failed retry
            // comes back into this method.
            LoadingIndicator.StaticInstance.RemoveProccess("reCon_g");
            LoadingIndicator.StaticInstance.AddProccess("reCon_g", "Reconnecting...");
            // Waits 5 seconds, then reconnects and logs in again with an empty password. Any
            // failure calls this method again, so retries keep going every 5 seconds until one
            // succeeds. Login goes back to the BaccaratTimerZone joined at start.
            new Delayed.Action(() => 
            {
                SFS.Connect(() =>
                {
                    SFS.Login(UserStatics.username.Value, string.Empty, GameStatics.BaccaratTimerZone, () =>
                    {
                        LoadingIndicator.StaticInstance.RemoveProccess("reCon_g");
                        // Connected is raised only when it has subscribers.
                        if (Connected != null)
                        {
                            Connected();
                        }
                    }, OnSFSConnectionLost);

                }, OnSFSConnectionLost);
            }, 5f);

            
        }

        void OnConnectionError()
        {
            SceneManager.LoadSceneAsync(GameStatics.LoginScene);
        }

        private void OnApplicationQuit()
        {
            // Both calls pass null callbacks, so no result is handled on quit.
            SFS.Logout(null, null);
            SFS.Disconnect(null);
        }
    }
}
