/*
 * Connects this scene to the TripleChance zone and game room and shows a loading indicator until
 * the room is joined, then raises the static Connected event. If the first connect or join fails,
 * an error popup sends the player back to the login scene. When the connection is lost, GameClock
 * events are cleared; after five seconds the code reconnects, logs in again and rejoins. Any
 * failure in that chain re-enters the same handler, so it keeps retrying every five seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;


public class GameplayServerEventsBlackjack : MonoBehaviour
{
    public static bool betPlaced = false;

    public static bool firstBetPlaced = false;
    public static bool isWinnner = false;
    public static event System.Action Connected;
    public static event System.Action<string> gotWinnerNumber;

    void OnEnable()
    {
        SFS.ConnectionToServerLost += OnSFSConnectionLost;
    }
    void OnDisable()
    {
        GameClock.RemoveAllEvents();
        // The event is static, so unsubscribing stops the handler from running on a disabled or
        // destroyed object.
        SFS.ConnectionToServerLost -= OnSFSConnectionLost;
    }
    void Start()
    {
        SFSConnect();
    }
   
    public void SFSConnect()
    {
        // The "gameZone" entry is removed on a successful join or on either failure.
        LoadingIndicator.StaticInstance.AddProccess("gameZone", "HIDDEN");
        SFS.SwitchZone(GameStatics.TripleChanceZone, OnSFSConnection, OnSFSConnectionFail);
    }

    void OnSFSConnection()
    {
        SFS.JoinRoom(GameStatics.GameRoomTripleChance, OnJoinRoom, OnJoinRoomFailure);
    }

    void OnJoinRoom(Sfs2X.Entities.Room room)
    {
        Debug.Log("room join" + SFS.currentZone);
        Debug.Log("room join" + SFS.currentRoom.Name);
        LoadingIndicator.StaticInstance.RemoveProccess("gameZone");

        if (Connected != null) Connected();
    }
    void OnJoinRoomFailure(string error)
    {
        LoadingIndicator.StaticInstance.RemoveProccess("gameZone");
        Popup.Show("Error", "Failed to connect server, please login again.", "Login", () =>
        {
            LoadingIndicator.StaticInstance.AddProccess("login_g", "HIDDEN");
            SceneManager.LoadSceneAsync(GameStatics.LoginScene);
        });
    }
    void OnSFSConnectionFail(string error)
    {
        LoadingIndicator.StaticInstance.RemoveProccess("gameZone");
        Popup.Show("Error", "Failed to connect server, please login again.", "Login", () =>
        {
            LoadingIndicator.StaticInstance.AddProccess("login_g", "HIDDEN");
            SceneManager.LoadSceneAsync(GameStatics.LoginScene);
        });
    }

    void OnSFSConnectionLost(string error)
    {
        GameClock.RemoveAllEvents();
        LoadingIndicator.StaticInstance.RemoveProccess("reCon_g");
        // Removing the entry first keeps a single reconnect entry when this handler runs again
        // during a retry.
        LoadingIndicator.StaticInstance.AddProccess("reCon_g", "Reconnecting...");
        new Delayed.Action(() =>
        {
            SFS.Connect(() =>
            {
                // Logs back in with the stored username and an empty password and rejoins the
                // game room; Connected fires again once the room is joined.
                SFS.Login(UserStatics.username.Value, string.Empty, GameStatics.TripleChanceZone, () =>
                {
                    SFS.JoinRoom(GameStatics.GameRoomTripleChance, (r) =>
                    {
                        // Connected fires again after every reconnect, so subscribers must
                        // tolerate repeated calls.
                        LoadingIndicator.StaticInstance.RemoveProccess("reCon_g"); if (Connected != null) Connected();
                    }, OnSFSConnectionLost);
                }, OnSFSConnectionLost);
            }, OnSFSConnectionLost);
        }, 5f);
    }
    void OnApplicationQuit()
    {
        SFS.Logout();
        SFS.Disconnect();
    }
}
