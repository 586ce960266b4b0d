/*
 * Drives email sign-up. A click first checks internet reachability by fetching a web page. It then
 * connects to the game server and logs into the login zone under the typed username with an empty
 * password, and only then sends the sign-up request. A refused sign-up shows the server's message.
 * An accepted one stores the new user id and username, logs out, logs back into the lobby zone and
 * loads the lobby scene. From the first click until the component is disabled, a lost server
 * connection restarts the whole chain from the reachability check.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Sfs2X.Entities.Data;

public class Email_registration : MonoBehaviour
{
    public InputField input_username;
    public InputField input_email;
    public InputField input_password;
    public Text alert;
    public Button  registrationButton;

    public GameObject email_Registration_Canvas;
    public GameObject Login_Canvas;
    public Button close_Button;
    public LoadingIndicator loadingIndicator;

    /// <summary>
    /// Every alert in this class schedules this through Invoke two seconds later, so messages clear
    /// themselves without user action.
    /// </summary>
    public void HideAlert()
    {
        alert.text = string.Empty;
    }

    void OnEnable()
    {
        registrationButton.onClick.AddListener(OnRegistrationClick);
    }

    void OnDisable()
    { 
        registrationButton.onClick.RemoveListener(OnRegistrationClick);
        SFS.ConnectionToServerLost -= OnConnectionLost;
    }

    void OnRegistrationClick()
    {
        // Removing before adding keeps exactly one subscription however many times the button is
        // clicked, so a lost connection starts one reconnect rather than several.
        SFS.ConnectionToServerLost -= OnConnectionLost;
        SFS.ConnectionToServerLost += OnConnectionLost;
        ConnectToInternet();
    }

 

    void ConnectToInternet()
    {
        StartCoroutine(ConnectToInternet_c());
    }

    System.Collections.IEnumerator ConnectToInternet_c()
    {
        using WWW ping = new WWW("https://www.google.com");

        // The "net" entry is removed whatever the ping result, so the indicator does not stay on
        // this step after a failure.
        loadingIndicator.AddProccess("net", "Connecting to Internet...");
        yield return ping;
        loadingIndicator.RemoveProccess("net");

        // Any non-empty error counts as offline, and the popup's Retry button reruns this same
        // check from the start.
        if (string.IsNullOrEmpty(ping.error))
            OnConnectedToInternet();
        else
            Popup.Show("Couldn't Connect!", "Please check your internet connection and try again.", "Retry", ConnectToInternet);
    }

    void OnConnectedToInternet()
    {
        InitSFS();
    }

    void OnConnectionLost(string error)
    {
        ConnectToInternet();
    }

    void InitSFS()
    { 
        // The login is nested in the connect success callback, so it runs only once a connection
        // exists; a failure in either step lands in OnSFSInitFail, whose Retry repeats both.
        SFS.Connect (
            () => { SFS.Login(input_username.text, string.Empty, GameStatics.LoginZone, OnSFSInit, OnSFSInitFail);}, 
            OnSFSInitFail
        );
    }

    void OnSFSInit()
    {   
      loadingIndicator.RemoveProccess("sfs");
       GameHandlers.Auth.Signup(input_username.text, input_password.text, input_email.text, OnEmailRegistration, OnEmailRegistrationFail);
    }
    void OnSFSInitFail(string error)
    {
        Popup.Show("Couldn't Connect!", "Connection to server failed, please try again in a while.", "Retry", InitSFS);
    }

    public void ErrorHandlingSuccess(SFSObject dataObj, Sfs2X.Entities.Room room)
    {
        Debug.Log("ErrorHandlingSuccess");
    }

    public void ErrorHandlingFail(string error)
    {
        Debug.Log("ErrorHandlingFail" + error);
    }

    void ClearFields()
    {
        input_username.text = string.Empty;
        input_password.text = string.Empty;
        input_email.text = string.Empty;
    }
    void OnPasswordEncrypted(string pass)
    {
        GameHandlers.Auth.Signup(input_username.text,
                                 pass,
                                 input_email.text,
                                 OnEmailRegistration,
                                 OnEmailRegistrationFail);
    }

    void OnEmailRegistration(SFSObject dataObj, Sfs2X.Entities.Room room)
    {
        Debug.Log( "outside" +dataObj.GetBool("dbResult"));

        if (!dataObj.GetBool("dbResult"))
        {
            Debug.Log("outside1");
            // A refused sign-up shows the server's message and goes back to the login canvas
            alert.text = SFSExt.GetString(dataObj, "message");
            Invoke("HideAlert", 2f);
            ClearFields();
            email_Registration_Canvas.SetActive(false);
            Login_Canvas.SetActive(true);
        }
        else
        { 
            // The id and name are stored before the zone switch, because the lobby login below
            // reads the username back from UserStatics.
            UserStatics.userId.Value = dataObj.GetInt("UserId");
            UserStatics.username.Value = input_username.text;
            // The lobby-zone login and the scene load are nested in the logout callback, so they
            // start only after the login-zone session has ended.
            SFS.Logout(() =>
            {
                SFS.Login(UserStatics.username.Value,
                          string.Empty,
                          GameStatics.LobbyZone,
                          () =>
                          {
                              SceneManager.LoadSceneAsync(GameStatics.LobbyScene);
                          },
                          OnEmailRegistrationFail
                         );
            }, OnEmailRegistrationFail);
        }
    }

    void OnEmailRegistrationFail(string error)
    {
        // Serves as the failure callback for the sign-up call, the logout and the lobby login
        // alike, so each of those failures shows its error text in the same alert.
        alert.text = error;
        Invoke("HideAlert", 2f);
    }

    /// <summary>
    /// On quit the session is logged out and disconnected with null callbacks, since nothing is
    /// left to react to the result.
    /// </summary>
    void OnApplicationQuit()
    {
        SFS.Logout(null, null);
        SFS.Disconnect(null);
    }

    void DummyLogin()
    {
        new Delayed.Action(() => SceneManager.LoadSceneAsync(GameStatics.LobbyScene), 2f);
    }
}
