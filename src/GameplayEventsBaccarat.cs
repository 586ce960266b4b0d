/*
 * Manages the server link for the Baccarat scene. On Start it switches to the Baccarat zone behind
 * a hidden loading entry, and if that fails it offers a return to the login scene. When the
 * connection is lost it shows a reconnect indicator and schedules a reconnect and a fresh login
 * with the stored username, then raises Connected on success. Any failed step calls the
 * lost-connection handler again, so retries repeat, while a 20 s coroutine hides the indicator. It
 * also fetches items for the in-app purchase UI and logs out on quit.
 */
using System;
using Baccarat;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameplayEventsBaccarat : MonoBehaviour
{
    /// <summary>
    /// Raised after a successful reconnect and login so listeners can resume.
    /// </summary>
    public static event Action Connected;
    static Action hv;

    private void OnEnable()
    {
        SFS.ConnectionToServerLost += OnSFSConnectionLost;
    }

    private void OnDisable()
    {
        SFS.ConnectionToServerLost -= OnSFSConnectionLost;
    }

    // Use this for initialization
    void Start()
    {
        SFSConnect();
    }

    public void SFSConnect()
    {
        // The "gameZone" entry added here is removed in both the success and the failure callback.
        LoadingIndicator.StaticInstance.AddProccess("gameZone", "HIDDEN");
        SFS.SwitchZone(GameStatics.BaccaratZone, OnSFSConnection, OnSFSConnectionFail);
    }

    void OnSFSConnection()
    {
        Debug.Log("Joined zone");
        LoadingIndicator.StaticInstance.RemoveProccess("gameZone");
    }

    void OnSFSConnectionFail(string error)
    {
        LoadingIndicator.StaticInstance.RemoveProccess("gameZone");
        Popup.Show("Error", "Failed to connect server, please login again.", "Login", delegate ()
        {
                LoadingIndicator.StaticInstance.AddProccess("login_g", "HIDDEN");
                SceneManager.LoadSceneAsync(GameStatics.LoginScene);
            }
        );
    }

    void OnSFSConnectionLost(string error)
    {
        // Removing the entry before adding it keeps a single reconnect entry across repeated
        // losses.
        LoadingIndicator.StaticInstance.RemoveProccess("reCon_g");
        LoadingIndicator.StaticInstance.AddProccess("reCon_g", "Reconnecting...");

        // Stopping and restarting by name resets the 20 s timeout on every loss.
        StopCoroutine("UnableToReconnect");
        StartCoroutine("UnableToReconnect");

        // Schedules the retry through Delayed.Action with 5f; both Connect and Login pass this
        // handler as their failure callback, so every failure schedules another attempt.
        new Delayed.Action(delegate ()
        {
                SFS.Connect(delegate ()
                {
                        // The login uses the stored username, an empty password string and the
                        // Baccarat zone.
                        SFS.Login(UserStatics.username.Value, string.Empty, GameStatics.BaccaratZone, delegate ()
                        {
                                // A successful login cancels the timeout and removes the indicator
                                // before Connected is raised.
                                StopCoroutine("UnableToReconnect");
                                LoadingIndicator.StaticInstance.RemoveProccess("reCon_g");

                                if (Connected != null)
                                {
                                    Connected();
                                }
                            },
                            OnSFSConnectionLost
                        );
                    },
                    OnSFSConnectionLost
                );
            }
        , 5f);
    }

    System.Collections.IEnumerator UnableToReconnect()
    {
        // Once 20 s pass without a successful retry, only the indicator is removed; any scheduled
        // retries are not cancelled here.
        yield return new WaitForSeconds(20f);
        LoadingIndicator.StaticInstance.RemoveProccess("reCon_g");
        Debug.Log("unable to reconnect!!");
    }

    void OnConnectionError()
    {
        SceneManager.LoadSceneAsync(GameStatics.LoginScene);
    }

    public void OnGetItems()
    {
        BaccaratHandlers.GetItemsHandler(OnGetItemSuccess, OnGetItemFailure);
    }

    void OnGetItemSuccess(SFSObject dataObject, Sfs2X.Entities.Room room)
    {
        InAppPurchaseUnity.instance.AddProductToUI(dataObject);
    }

    void OnGetItemFailure(string error)
    {
        Debug.Log("unable to get item server error");
    }

    void OnApplicationQuit()
    {
        // The session logs out before the socket is closed.
        SFS.Logout();
        SFS.Disconnect();
    }
}
