/*
 * Recovers a dropped session from a retry popup. A retry first checks reachability with a web
 * request to a fixed address, then reconnects, logs in and rejoins the zone and room held in the
 * static zoneToJoin and roomToJoin, which ShanLobby fills on entering the lobby. Connect and login
 * failures start the connection coroutine again with no limit, while a failed room join shows the
 * popup again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Sfs2X.Entities;

public class Reconnection : MonoBehaviour
{
    public GameObject popup;
    public LoadingIndicator loadingIndicator;
    public GameObject ConnectionPopup;
    public static string zoneToJoin = string.Empty;
    public static string roomToJoin = string.Empty;

    public void OnRetryClick()
    {
        // A check still running from an earlier click is replaced, not run alongside.
        StopAllCoroutines();
        // EndConnection runs up to its first wait and is then stopped at once, so its 15 s scene
        // fallback does not fire from here.
        StartCoroutine("EndConnection");
        StopCoroutine("EndConnection");
        if (popup.activeSelf)
        {
            popup.SetActive(false);
        }
        StartCoroutine(CheckInternet());
    }

    IEnumerator CheckInternet()
    {
        WWW ping = new WWW("https://www.google.com");
        yield return ping;
        if (string.IsNullOrEmpty(ping.error))
        {
            Debug.Log("Connected!!");
            yield return new WaitForSeconds(4);
            StartCoroutine(SfsConnection());
        }
        else
        {
            if (!popup.activeSelf)
            {
                popup.SetActive(true);
            }
        }

    }

    /// <summary>
    /// When already connected, it waits 6 s and starts itself again, so it keeps polling until
    /// coroutines are stopped. When disconnected, it connects, logs in with the stored username and
    /// an empty password into zoneToJoin, then joins roomToJoin.
    /// </summary>
    IEnumerator SfsConnection()
    {
        if (!SFS.connected)
        {
            loadingIndicator.RemoveProccess("reCon_g");
            loadingIndicator.AddProccess("reCon_g", "Reconnecting..");
            SFS.Connect(() =>
            {
                SFS.Login(UserStatics.username.Value, string.Empty, zoneToJoin, () =>
                {
                    SFS.JoinRoom(roomToJoin, OnRoomJoinSuccess, OnJoinRoomFailure);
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
            yield return new WaitForSeconds(6);
            StartCoroutine(SfsConnection());
        }
        yield return null;
    }

    void OnRoomJoinSuccess(Room room)
    {
        loadingIndicator.RemoveProccess("reCon_g");
        if (popup.activeSelf)
        {
            popup.SetActive(false);
        }
        StopCoroutine("EndConnection");
        Debug.Log("RoomJoined successfully");
    }
    void OnJoinRoomFailure(string error)
    {
        loadingIndicator.RemoveProccess("reCon_g");
        if (!popup.activeSelf)
        {
            popup.SetActive(true);
        }
    }

    public void OnExitClick()
    {
        Application.Quit();
    }

    /// <summary>
    /// Loads the Shan lobby scene after 15 s unless it is stopped first; OnRoomJoinSuccess stops it
    /// by name.
    /// </summary>
    IEnumerator EndConnection()
    {
        yield return new WaitForSeconds(15);
        SceneManager.LoadSceneAsync(GameStatics.ShanLobbyScene);
    }
}
