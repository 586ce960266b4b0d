/*
 * Listens for server extension responses while enabled and reacts only to "DisconnectLogin". It
 * sets GameStatics.PlayerDisconnected to 1, stores the reply's "message" string and loads the
 * login scene. Subscribing in OnEnable and unsubscribing in OnDisable keeps inactive instances
 * from handling the event.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Sfs2X.Entities.Data;

public class SkipOutPlayer : MonoBehaviour
{
    private void OnEnable()
    {
        SFS.ExtensionResponseReceived += OnExtensionResponseRecieved;

    }

    private void OnDisable()
    {
        SFS.ExtensionResponseReceived -= OnExtensionResponseRecieved;
    }
    private void OnExtensionResponseRecieved(string cmd, SFSObject dataObject, Sfs2X.Entities.Room room)
    {

        switch (cmd)
        {
            case "DisconnectLogin":
                HandlePlayer(dataObject);
                break;          

        }
    }

    private void HandlePlayer(SFSObject dataObject)
    {
        Debug.Log("check");
        GameStatics.PlayerDisconnected = 1;
        GameStatics.PlayerDisconnectedText = dataObject.GetString("message");

        SceneManager.LoadSceneAsync(GameStatics.LoginScene);
      
    }
}
