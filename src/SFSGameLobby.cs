/*
 * Keeps the player connected to the lobby. On enable it adds a "login" loading entry, switches to
 * the lobby zone and joins the lobby room. Success raises Connected; failure sends the player back
 * to login through ForceExit. A lost connection retries connect, login and join after five
 * seconds. Logout asks for confirmation, then calls the game's logout handler and afterwards the
 * SFS logout, whichever way the first call ends, before loading the login scene.
 */
using System;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using UnityEngine.SceneManagement;
using UnityEngine;


public class SFSGameLobby : MonoBehaviour
{
    /// <summary>
    /// Set to the most recently enabled instance and not cleared on disable.
    /// </summary>
    public static SFSGameLobby instance_;
    public static event Action Connected;
    void OnEnable()
    {
        LoadingIndicator.StaticInstance.AddProccess("login", "Fetching details!");

        instance_ = this;
        ConnectToSFS();
        SFS.ConnectionToServerLost += OnSFSConnectionLost;
    }
    /// <summary>
    /// Raises Connected again without joining a room or touching the loading indicator.
    /// </summary>
    public void OnLobby()
    {
        if (Connected != null)
            Connected();
    }
    void OnDisable()
    {
        SFS.ConnectionToServerLost -= OnSFSConnectionLost;
    }
    // =================================

    // === Connecting to SFS Server ==========
    public void ConnectToSFS()
    {
        SFS.SwitchZone(GameStatics.LobbyZone, () =>
        {
            SFS.JoinRoom(GameStatics.LobbyRoom, OnConnectToSFS, OnConnectToSFSFail);
        },

        OnConnectToSFSFail);
    }

    void OnConnectToSFS(Room room)
    {

        // The "login" loading entry is removed only when Connected has a subscriber; with none it
        // stays shown.
        if (Connected != null)
        {
            Connected();
            LoadingIndicator.StaticInstance.RemoveProccess("login");
        }

    }

	void OnConnectToSFSFail(string error)
	{
		ForceExit("Connection to server failed!");
	}

    // =================================

    // === Logout ==========
    public void Logout()
    {
        Popup.Show("Are you sure?",
            "You will be logged out from game.",
            "YES", HandlerLogout,
            "NO", Popup.Dismiss);
    }

    void HandlerLogout()
    {
        // Both success and failure of the game logout continue to SFSLogout, so the server session
        // is ended either way.
        GameHandlers.Auth.Logout(OnLogoutHandler, OnLogoutHandlerFail);
        LoadingIndicator.StaticInstance.AddProccess("Logout", LoadingIndicator.LoadingMessage.HIDDEN);
    }

    void OnLogoutHandler(SFSObject dataObj, Room room)
    {
        SFSLogout();
    }

    void OnLogoutHandlerFail(string error)
    {
        SFSLogout();
    }

    void SFSLogout()
    {
        SFS.Logout(OnSFSLogout, OnSFSLogoutFail);
    }

    void OnSFSLogout()
    {
        LoadingIndicator.StaticInstance.RemoveProccess("Logout");
        SceneManager.LoadSceneAsync(GameStatics.LoginScene);
        // This hidden "scene" entry is added after the scene load starts and is not removed in
        // this class.
        LoadingIndicator.StaticInstance.AddProccess("scene", LoadingIndicator.LoadingMessage.HIDDEN);
    }

    void OnSFSLogoutFail(string error)
    {
        LoadingIndicator.StaticInstance.RemoveProccess("Logout");
        ForceExit("Logout Failed!");
    }
    // =================================



    // === Static ==========
    public static void ForceExit(string error)
    {
        // The popup's only button loads the login scene, so there is no way to stay in the lobby.
        Popup.Show("ERROR!", error, "Login", () =>
                                            {
                                                SceneManager.LoadSceneAsync(GameStatics.LoginScene);
                                                LoadingIndicator.StaticInstance.AddProccess("scene", LoadingIndicator.LoadingMessage.HIDDEN);
                                            });
    }
    // =================================

    void OnSFSConnectionLost(string error)
    {
        // Each run, including each failed retry, removes the "reCon_l" entry and adds it again
        // before scheduling the next attempt.
        LoadingIndicator.StaticInstance.RemoveProccess("reCon_l");
        LoadingIndicator.StaticInstance.AddProccess("reCon_l", "Reconnecting...");


        // After 5 seconds it connects, logs in to the lobby zone with the stored username and an
        // empty password, then joins the lobby room. Every failure callback is this method, so
        // attempts repeat every five seconds until a join succeeds. A successful rejoin only
        // clears the indicator and does not raise Connected.
        new Delayed.Action(() =>
        {
            SFS.Connect(() =>
            {
                SFS.Login(UserStatics.username.Value, string.Empty, GameStatics.LobbyZone, () =>
                {
                    SFS.JoinRoom(GameStatics.LobbyRoom, (r) =>
                    {
                        LoadingIndicator.StaticInstance.RemoveProccess("reCon_l");

                    }, OnSFSConnectionLost);

                }, OnSFSConnectionLost);

            }, OnSFSConnectionLost);
        }

        , 5f);
    }

    void OnApplicationQuit()
    {
        // On quit, logout and disconnect are sent without waiting for callbacks.
        SFS.Logout(null, null);
        SFS.Disconnect(null);
    }
}
