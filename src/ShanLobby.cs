/*
 * Puts the client into the Shan lobby and keeps it there. Enabling the object switches to the
 * lobby zone and room, raises the static Connected event on success, and starts a loop that pings
 * a web address every 4 s. A failed ping marks the internet as lost. The next successful ping then
 * starts SfsConnection, which reconnects, logs in and rejoins the lobby room, alongside
 * ReconnectionClock, which sends the player to the login scene if no room is joined within 120 s.
 * Joining a table switches to the game zone and loads the game scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using Sfs2X.Entities;

public class ShanLobby : MonoBehaviour
{
    public LoadingIndicator loadingIndicator;
    public GameObject popUp;
    public static ShanLobby instance_;
    bool internetLost;

    public static event System.Action Connected;

    void OnEnable()
    {
        instance_ = this;
        loadingIndicator.AddProccess("connect", "fetching details!");
        ConnectToSFS();
        SFS.ConnectionToServerLost += OnConnectionToServerLost;
        LobbyItemList.JoinEvent += OnJoinGame;
        StartCoroutine(ConnectToInternet_c());
    }

    void OnDisable()
    {
        SFS.ConnectionToServerLost -= OnConnectionToServerLost;
        LobbyItemList.JoinEvent -= OnJoinGame;
    }

    void ConnectToSFS()
    {
        // Makes Reconnection's retry rejoin this lobby zone and room.
        Reconnection.zoneToJoin = GameStatics.ShanLobbyZone;
        Reconnection.roomToJoin = GameStatics.LobbyRoom;

        SFS.SwitchZone(GameStatics.ShanLobbyZone, () =>
        {
            Debug.Log("zone switched successfully!!");
            SFS.JoinRoom(GameStatics.LobbyRoom, OnConnectToSfs, OnConnectToSfsFail);
        }, (string error) =>
        {
            Debug.Log("Error while switching zone!!");
            OnConnectToSfsFail(error);
        });
    }
    void OnConnectToSfs(Room room)
    {
        Debug.Log("room switched successfully!");
        // Connected is raised only after a successful room join; UI.SetUserDetails subscribes to
        // it.
        if (Connected != null)
        {
            Connected();
        }
    }

    /// <summary>
    /// Any zone or room failure sends the player back to the login scene.
    /// </summary>
    private void OnConnectToSfsFail(string error)
    {
        Debug.Log("Unable to switch zone!");
        SceneManager.LoadSceneAsync(GameStatics.LoginScene);
    }

    public void OnConnectionToServerLost(string message)
    {
        Debug.Log("connection to server lost!");
        // When GameStatics.PlayerDisconnected is 1, the loss is ignored and no popup appears.
        if (GameStatics.PlayerDisconnected == 1)
        {
            return;
        }
        if (!popUp.activeSelf)
        {
            popUp.SetActive(true);
        }
    }

    public void OnJoinGame(string roomToJoin)
    {
        loadingIndicator.AddProccess("join", "fetching details!");
        // The chosen room is stored in GameStatics.currentRunningTable before the scene changes;
        // only the zone switch happens here. On success the "join" loading entry stays up while
        // the scene loads, and on failure it is removed and the error is shown.
        GameStatics.currentRunningTable = roomToJoin;
        SFS.SwitchZone(GameStatics.GameZone, () =>
        {
            Debug.Log("join zone successfully!!");
            SceneManager.LoadSceneAsync(GameStatics.ShanGameScene);
        }, (string error) =>
        {
            Debug.Log("error while switching room!!");
            loadingIndicator.RemoveProccess("join");
            Toast.Show(error);
        });
    }

    public void OnLogout()
    {
        SFS.Logout();
        SceneManager.LoadSceneAsync(GameStatics.LoginScene);
    }

    private void OnApplicationQuit()
    {
        SFS.Logout();
    }

    /// <summary>
    /// Polls every 4 s; internetLost marks that a drop was seen, so reconnection starts only once
    /// the ping succeeds after a failure.
    /// </summary>
    IEnumerator ConnectToInternet_c()
    {
        WWW ping = new WWW("https://www.google.com");
        yield return ping;
        if (string.IsNullOrEmpty(ping.error))
        {
            ping.Dispose();
            Debug.Log("Connected!!");
            yield return new WaitForSeconds(4);
            // Once a drop has been seen, polling stops here and hands over to SfsConnection and
            // ReconnectionClock; OnJoinRoom restarts the polling.
            if (internetLost)
            {
                internetLost = false;
                StartCoroutine(SfsConnection());
                StartCoroutine(ReconnectionClock());
            }
            else
            {
                StartCoroutine(ConnectToInternet_c());
            }
        }
        else
        {
            ping.Dispose();
            // A failed ping clears GameClock events and shows the reconnect indicator, then
            // retries after 4 s with internetLost kept true.
            internetLost = true;
            GameClock.RemoveAllEvents();
            Debug.Log(" DisConnected!");
            loadingIndicator.RemoveProccess("reCon_g");
            loadingIndicator.AddProccess("reCon_g", "Reconnecting..");
            yield return new WaitForSeconds(4);
            StartCoroutine(ConnectToInternet_c());
        }
    }

    /// <summary>
    /// Waits 6 s, then reconnects if disconnected; if connected, it starts another copy of itself,
    /// so it keeps checking every 6 s. A failed connect or login starts a new attempt, so retries
    /// continue until one succeeds or ReconnectionClock's deadline changes the scene.
    /// </summary>
    IEnumerator SfsConnection()
    {
        yield return new WaitForSeconds(6);
        if (!SFS.connected)
        {
            loadingIndicator.RemoveProccess("reCon_g");
            loadingIndicator.AddProccess("reCon_g", "Reconnecting..");
            Debug.Log(" DisConnected!");
            yield return new WaitForSeconds(6);
            SFS.Connect(() =>
            {
                // Logs in with the stored username and an empty password, straight into the lobby
                // zone.
                SFS.Login(UserStatics.username.Value, string.Empty, GameStatics.ShanLobbyZone, () =>
                {
                    SFS.JoinRoom(GameStatics.LobbyRoom, OnJoinRoom, OnJoinRoomFailure);
                }, (string error) =>
                {
                    StartCoroutine(SfsConnection());
                });

            }, (string error) =>
            {
                StartCoroutine(SfsConnection());
            });
        }
        else
        {
            Debug.Log(" Connected!");
            StartCoroutine(SfsConnection());
        }
        yield return null;
    }
    void OnJoinRoom(Room room)
    {
        loadingIndicator.RemoveProccess("reCon_g");
        // Back in the lobby room, internet watching starts again for a later drop.
        StartCoroutine(ConnectToInternet_c());
        Debug.Log("room joined successfully!!");
    }
    /// <summary>
    /// A failed lobby rejoin goes to the login scene.
    /// </summary>
    void OnJoinRoomFailure(string error)
    {
        SceneManager.LoadSceneAsync(GameStatics.LoginScene);
    }

    /// <summary>
    /// Gives reconnection 120 s: t counts the time, and the clock stops as soon as the client is
    /// connected and in a room again.
    /// </summary>
    IEnumerator ReconnectionClock()
    {
        float clockTime = 120;
        float t = 0;
        while (t < clockTime)
        {
            if (SFS.connected && SFS.currentRoom != null)
            {
                loadingIndicator.RemoveProccess("reCon_g");
                yield break;
            }
            t += Time.deltaTime;
            yield return null;
        }

        // After the loop, t is at least 120, so clockTime - t is at most 0 and this branch runs
        // whenever time runs out. The early yield break skips it.
        if (clockTime - t < 1)
        {
            loadingIndicator.RemoveProccess("reCon_g");
            MessagePopUp.Show("Unable to reconnect!!", true);
            Delayed.Function(()=>
            {
                SceneManager.LoadSceneAsync(GameStatics.LoginScene);
            },2f);
        }
    }
}
