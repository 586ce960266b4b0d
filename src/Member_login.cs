/*
 * Runs the login screen. It checks the typed username and password, confirms internet access with
 * a test web request, then connects to the game server through SFS in the login zone and asks the
 * auth handler for the account. If the server accepts the account, the code logs out, logs back in
 * to the lobby zone under the user name the server returned, joins the blackjack table the server
 * names and loads the blackjack scene. A second path signs in through the Facebook SDK, copies the
 * profile fields into UserStatics and feeds the same handler and the same OnLogin reply. Every
 * failure path ends in OnLoginFail.
 */
using Sfs2X;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Facebook.Unity;

public class Member_login : MonoBehaviour
{

    public InputField password;
    public InputField username;
    /// <summary>
    /// Each message put here is cleared by HideAlert two seconds later, through Invoke.
    /// </summary>
    public Text alert;

    public GameObject loginCanvas;
    public GameObject emailRegistrationCanvas;
    public GameObject mobile_RegistrationCanvas;
    public GameObject forgotPasswordCanvas;

    public Button emailRegistrationButton;
    public Button mobileRegistrationButton;
    public Button forgotPassworButton;

    /// <summary>
    /// Entries are keyed by strings ("net", "sfs", "login", "scene"). Each AddProccess is matched
    /// by a RemoveProccess with the same key on the success or failure path.
    /// </summary>
    public LoadingIndicator loadingIndicator;
    public GameObject maintenancePanel;

    public void HideAlert()
    {
        alert.text = string.Empty;
    }

    void OnEnable()
    {
        // After a forced logout (SkipOutPlayer): show its reason once.
        if (GameStatics.PlayerDisconnected == 1)
        {
            GameStatics.PlayerDisconnected = 0;
            alert.text = GameStatics.PlayerDisconnectedText;
            Invoke("HideAlert", 2f);
        }
    }

    void OnDisable()
    {
        // Undoes the subscription made in On_Login, so a hidden login panel no longer restarts the
        // connection chain when the server connection drops.
        SFS.ConnectionToServerLost -= OnConnectionLost;
    }

    /// <summary>
    /// Static holder for the server's login reply, filled in OnLogin. Because it is static, the
    /// values stay available after the scene changes.
    /// </summary>
    public static class SocialMediaLoginClass
    {
        public static int userId;
        public static string socialId;
        public static string userName;
        public static string userAvtar;
        public static double currentBalance;
        public static string message;
        public static bool dbResult;

        public static int isGameMaintain;
    }

    void ConnectToInternet() { StartCoroutine(ConnectToInternet_c()); }
    /// <summary>
    /// An empty error after the request finishes counts as internet being available, and the chain
    /// goes on to InitSFS. Any error shows a popup whose Retry runs this check again, so the loop
    /// repeats until a request succeeds.
    /// </summary>
    IEnumerator ConnectToInternet_c()
    {
        using WWW ping = new WWW("https://www.google.com");
        loadingIndicator.AddProccess("net", "Connecting to Internet...");
        yield return ping;
        loadingIndicator.RemoveProccess("net");

        if (string.IsNullOrEmpty(ping.error))
        {
            OnConnectedToInternet();
        }
        else {
            Popup.Show("Couldn't Connect!", "Please check your internet connection and try again.", "Retry", ConnectToInternet);
        }
    }

    void OnConnectedToInternet()
    {
        InitSFS();
    }

    /// <summary>
    /// Subscribed in On_Login. A dropped server connection restarts the whole chain from the
    /// internet check.
    /// </summary>
    void OnConnectionLost(string error)
    {
        ConnectToInternet();
    }

    void InitSFS()
    {
        // Connect first, then log in to the login zone with the typed credentials. A failure at
        // either step goes to OnSFSInitFail.
        SFS.Connect(() => SFS.Login(username.text, password.text, GameStatics.LoginZone, OnSFSInit, OnSFSInitFail), OnSFSInitFail);
        loadingIndicator.AddProccess("sfs", "Connecting to server...");
    }

    /// <summary>
    /// Any empty profile value is replaced by a single space before the handler call, so fields the
    /// email path never set reach the server as " " rather than as empty strings.
    /// </summary>
    void OnSFSInit()
    {
        loadingIndicator.RemoveProccess("sfs");
        if (string.IsNullOrEmpty(UserStatics.loginId.Value))
        {
            UserStatics.loginId.Value = " ";
        }
        if (string.IsNullOrEmpty(UserStatics.userFbFirstName.Value))
        {
            UserStatics.userFbFirstName.Value = " ";
        }

        if (string.IsNullOrEmpty(UserStatics.userFbLastName.Value))
        {
            UserStatics.userFbLastName.Value = " ";
        }

        if (string.IsNullOrEmpty(UserStatics.Email.Value))
        {
            UserStatics.Email.Value = " ";
        }
        Debug.Log("-----------" + UserStatics.loginId.Value);
        Debug.Log("----------" + UserStatics.userFbFirstName.Value);
        Debug.Log("-----------" + UserStatics.userFbLastName.Value);
        Debug.Log("------------" + UserStatics.Email.Value);

        // Marks this as the email path; the Facebook path sets "facebook" instead.
        UserStatics.LoginUsing.Value = "Email";

        // The typed username serves as the login id here. The password is used only by the
        // SFS.Login call in InitSFS.
        GameHandlers.Auth.SocialMediaLoginHandler(
            username.text,
            UserStatics.userFbFirstName.Value,
            UserStatics.userFbLastName.Value,
            UserStatics.Email.Value,
            UserStatics.LoginUsing.Value,
            OnLogin,
            OnLoginFail
        );
    }

    void OnSFSInitFail(string error)
    {
        loadingIndicator.RemoveProccess("sfs");
        // Retry calls InitSFS directly and does not repeat the internet check.
        Popup.Show("Couldn't Connect!", "Connection to server failed, please try again in a while.", "Retry", InitSFS);
    }

    /// <summary>
    /// Checks run in a fixed order and the first one that fails sets the alert and stops. For
    /// example, an empty username with password "x" shows "Enter Username", and the username "abc"
    /// (3 characters) shows the 4–12 length message.
    /// </summary>
    public void On_Login()
    {
        try
        { 
            if (username.text == string.Empty && password.text == string.Empty)
            {
                alert.text = "All fields are required";
                Invoke("HideAlert", 2f);
                return;
            }
            if (username.text == string.Empty)
            {
                alert.text = "Enter Username";
                Invoke("HideAlert", 2f);
                return;
            }
            if (password.text == string.Empty)
            {
                alert.text = "Enter Password";
                Invoke("HideAlert", 2f);
                return;
            }
            if (username.text.Length < 4 || username.text.Length > 12)
            {
                alert.text = "Username should be between 4 to 12 characters";
                Invoke("HideAlert", 2f);
                return;
            }
            else if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                alert.text = "Check Your Internet Connection";
                Invoke("HideAlert", 2f);
                return;
            }
            else
            {
                // Clears any "login" entry left over from an earlier attempt before a new one
                // starts.
                loadingIndicator.RemoveProccess("login");
                // Removing before adding keeps exactly one subscription, even if the button is
                // pressed several times.
                SFS.ConnectionToServerLost -= OnConnectionLost;
                SFS.ConnectionToServerLost += OnConnectionLost;
                ConnectToInternet();
            }
        }
        catch (Exception e)
        {
            // Any exception is sent to the server together with the method and class names that
            // identify where it came from.
            GameHandlers.Auth.ErrorHandlingRequest
            (
            "On_Login",
            "Member_login",
            e.ToString(),
            ErrorHandlingSuccess,
            ErrorHandlingFail
            );
        }

    }

    public void ErrorHandlingSuccess(SFSObject dataObj, Room room)
    {
        Debug.Log("ErrorHandlingSuccess");
    }

    public void ErrorHandlingFail(string error)
    {
        Debug.Log("ErrorHandlingFail" + error);
    }


    void OnPasswordEncrypted(string pass)
    {

    }

    /// <summary>
    /// Order matters here: the maintenance flag is checked first, then the reply fields are copied,
    /// then dbResult decides between entering the lobby and showing the server's message.
    /// </summary>
    void OnLogin(SFSObject dataObj, Room room)
    {
        // This "login" entry is removed on the maintenance branch, in the lobby login callback or
        // in OnLoginFail.
        loadingIndicator.AddProccess("login", "Logging you in...");

        if (dataObj.GetInt("isGameMaintain") == 1)
        {
            loadingIndicator.RemoveProccess("login");
            maintenancePanel.SetActive(true);
            return;
        }
        SocialMediaLoginClass.userId = dataObj.GetInt("userId");
        SocialMediaLoginClass.socialId = dataObj.GetUtfString("socialId");
        SocialMediaLoginClass.userName = dataObj.GetUtfString("userName");
        SocialMediaLoginClass.userAvtar = dataObj.GetUtfString("userAvtar");
        SocialMediaLoginClass.currentBalance = dataObj.GetDouble("currentBalance");
        UserStatics.realMoney.Value = dataObj.GetDouble("currentBalance");
        SocialMediaLoginClass.message = dataObj.GetUtfString("message");
        SocialMediaLoginClass.dbResult = dataObj.GetBool("dbResult");
        SocialMediaLoginClass.isGameMaintain = dataObj.GetInt("isGameMaintain");

        UserStatics.username.Value = SocialMediaLoginClass.userName;
        UserStatics.userId.Value = SocialMediaLoginClass.userId;

        // Copies the server's first-login flag into UserStatics.isFirstUser.
        UserStatics.isFirstUser = dataObj.GetInt("isFirstLogin");

        if (SocialMediaLoginClass.dbResult)
        {
            // The user leaves the login zone and enters the lobby zone under the server's user
            // name with an empty password. A failure at the logout or the login step goes to
            // OnLoginFail.
            SFS.Logout(() => SFS.Login(SocialMediaLoginClass.userName, string.Empty, GameStatics.LobbyZone, () =>
            {
                loadingIndicator.RemoveProccess("login");
                // The "scene" entry is added on the static indicator. Only
                // ConnectToSFSBlackJackFail removes it in this class.
                LoadingIndicator.StaticInstance.AddProccess("scene", "Loading...");
                GameHandlers.Auth.RoomJoinBlackJack(ConnectToSFSBlackJackFinal, ConnectToSFSBlackJackFail);
            }, OnLoginFail), OnLoginFail);
        }
        else
        {
            Debug.Log("SocialMediaLoginClass.dbResult --------------false");
            // When dbResult is false, the server's message text becomes the alert shown to the
            // user.
            OnLoginFail(SocialMediaLoginClass.message);

        }

    }
    /// <summary>
    /// Reads the table name from the handler reply, switches to the blackjack zone and joins that
    /// room. A successful join loads the blackjack scene through OnConnectToSFSBlackJack.
    /// </summary>
    public void ConnectToSFSBlackJackFinal(SFSObject dataObj, Room room)
    {
        String Tablename = dataObj.GetUtfString("tableName");
        SFS.SwitchZone(GameStatics.BlackJackZone, () => SFS.JoinRoom(Tablename, OnConnectToSFSBlackJack, ConnectToSFSBlackJackFail), ConnectToSFSBlackJackFail);

    }

    public void ConnectToSFSBlackJackFail(string Eror)
    {
        Debug.Log("RoomCOnnection FAIL");
        LoadingIndicator.StaticInstance.RemoveProccess("scene");
        OnLoginFail(Eror);
    }

    void OnConnectToSFSBlackJack(Room room)
    {
        SceneManager.LoadSceneAsync(GameStatics.BlackJackScene);
    }

    /// <summary>
    /// Removes both "sfs" and "login" because this method is reached from either stage. The "net"
    /// entry is already removed inside the coroutine.
    /// </summary>
    void OnLoginFail(string error)
    {
        loadingIndicator.RemoveProccess("sfs");
        loadingIndicator.RemoveProccess("login");
        alert.text = error;
        Invoke("HideAlert", 2f);
    }

    //******// email registration panel function

    public void Email_registration_button()
    {
        // Fields are cleared before the canvas switch, so the typed credentials are gone when the
        // user returns to this panel.
        Clearfields();
        loginCanvas.SetActive(false);
        emailRegistrationCanvas.SetActive(true);
    }

    //******// mobile registration panel function

    public void Mobile_registration_button()
    {
        Clearfields();
        loginCanvas.SetActive(false);
        mobile_RegistrationCanvas.SetActive(true);
    }

    //******// forgot password panel function

    public void Forgot_password_button()
    {
        Clearfields();
        loginCanvas.SetActive(false);
        forgotPasswordCanvas.SetActive(true);
    }

    public void Clearfields()
    {
        username.text = string.Empty;
        password.text = string.Empty;
    }


    /// <summary>
    /// The SDK is initialised only once. Both branches continue in OnInitComplete.
    /// </summary>
    public void StartingToInitializeFb()
    {
        if (FB.IsInitialized == false)
        {
            CallForInit();
        }
        else
        {
            Debug.Log("Already Initialize");
            OnInitComplete();
        }
    }
    private void CallForInit()
    {
        Debug.Log("CallForInit ");
        FB.Init(OnInitComplete, OnHideUnity);
    }
    private void OnHideUnity(bool isGameShown)
    {
        Debug.Log("Is game showing? " + isGameShown);
    }

    private void OnInitComplete()
    {

        // Logging out first means each press starts a new Facebook login instead of reusing an
        // earlier session.
        FB.LogOut();
        Debug.Log("Initialize Complete : Is User Logged In .. " + FB.IsLoggedIn);
        List<string> permissions;
        permissions = new List<string>() { "public_profile", "email", "user_friends" };
        FB.LogInWithReadPermissions(permissions, AuthCallback);
    }
    private void AuthCallback(ILoginResult result)
    {
        // The code tests FB.IsLoggedIn, not the result object. A cancelled or failed login leaves
        // it false, and that case is only logged.
        if (FB.IsLoggedIn)
        {

            Debug.Log("ExpirationTime :   " + result.AccessToken.ExpirationTime.ToString());
            Debug.Log("UserSuccessfullyLoggedIn");
            // The two Graph requests run independently. Only the profile-fields reply
            // (GetUserDetail) continues the login.
            FB.API("/me?fields=email,first_name,last_name", HttpMethod.GET, GetUserDetail);
            FB.API("/me/picture?type=large", HttpMethod.GET, AssignProfileImge);
        }
        else
        {
            Debug.Log("User cancelled login");
        }
    }

    void AssignProfileImge(IGraphResult result)
    {
        if (result.Texture != null)
        {

        }
    }

    /// <summary>
    /// Every missing field becomes an empty string. The first name is also saved to PlayerPrefs
    /// under "fname". The field values end up in UserStatics before the server request is sent.
    /// </summary>
    void GetUserDetail(IResult result)
    {
        Debug.Log("-----------------------------------------------------------------------------------------------");
        Debug.Log("result from fb" + result.RawResult);
        if (result.ResultDictionary.ContainsKey("first_name"))
        {
            // Concatenating with "" turns the dictionary's object value into a string.
            UserStatics.userFbFirstName.Value = "" + result.ResultDictionary["first_name"];
        }
        else
        {
            UserStatics.userFbFirstName.Value = "";
        }
        PlayerPrefs.SetString("fname", UserStatics.userFbFirstName.Value);

        if (result.ResultDictionary.ContainsKey("last_name"))
        {
            UserStatics.userFbLastName.Value = "" + result.ResultDictionary["last_name"];
        }
        else
        {
            UserStatics.userFbLastName.Value = "";
        }

        if (result.ResultDictionary.ContainsKey("name"))
        {
            userFbName = "" + result.ResultDictionary["name"];
        }
        else
        {
            userFbName = "";
        }

        if (result.ResultDictionary.ContainsKey("name"))
        {
            userFbName = "" + result.ResultDictionary["name"];
        }
        else
        {
            userFbName = "";
        }

        if (result.ResultDictionary.ContainsKey("email"))
        {
            UserStatics.Email.Value = "" + result.ResultDictionary["email"];
        }
        else
        {
            UserStatics.Email.Value = "";
        }

        // The Facebook user id from the current access token becomes the login id and, later, the
        // SFS user name.
        UserStatics.loginId.Value = AccessToken.CurrentAccessToken.UserId;

        Debug.Log("storing User detail from fb");
        Debug.Log("-----------------------------------------------------------------------");
        sendingUserDeatilStoringRequest();

    }

    /// <summary>
    /// Logs in to the login zone with the Facebook id and an empty password. It then stores the
    /// avatar picture address in PlayerPrefs and calls the same handler as the email path, so the
    /// reply goes through OnLogin.
    /// </summary>
    public void sendingUserDeatilStoringRequest()
    {
        Debug.Log("SFS.loggedIn : " + SFS.loggedIn);
        if (SFS.loggedIn == false)
        {
            SFS.Login(UserStatics.loginId.Value, string.Empty, GameStatics.LoginZone, () =>
            {
                UserStatics.LoginUsing.Value = "facebook";
                PlayerPrefs.SetString("avatar", "https://graph.facebook.com/" + UserStatics.loginId.Value + "/picture?type=large");

                GameHandlers.Auth.SocialMediaLoginHandler(

                    UserStatics.loginId.Value,

                    UserStatics.userFbFirstName.Value,

                    UserStatics.userFbLastName.Value,

                    UserStatics.Email.Value,

                    UserStatics.LoginUsing.Value,

                    OnLogin,

                    OnLoginFail

                );
            }, error =>
            {
                Debug.Log("error while login");
                OnLoginFail(error);
            });
        }
        else
        {
            SFS.Login(UserStatics.loginId.Value, string.Empty, GameStatics.LoginZone, () =>
            {
                UserStatics.LoginUsing.Value = "facebook";
                PlayerPrefs.SetString("avatar", "https://graph.facebook.com/" + UserStatics.loginId.Value + "/picture?type=large");

                GameHandlers.Auth.SocialMediaLoginHandler(

                    UserStatics.loginId.Value,

                    UserStatics.userFbFirstName.Value,

                    UserStatics.userFbLastName.Value,

                    UserStatics.Email.Value,

                    UserStatics.LoginUsing.Value,

                    OnLogin,

                    OnLoginFail

                );
            }, error =>
            {
                Debug.Log("error while login");
                OnLoginFail(error);
            });


        }


    }

    void onSuccess(SFSObject objOut, Room room)
    {
        if (objOut.GetInt("isGameMaintain") == 1)
        {
            maintenancePanel.SetActive(true);
            return;
        }
        SocialMediaLoginClass.userId = objOut.GetInt("userId");
        SocialMediaLoginClass.socialId = objOut.GetUtfString("socialId");
        SocialMediaLoginClass.userName = objOut.GetUtfString("userName");
        SocialMediaLoginClass.userAvtar = objOut.GetUtfString("userAvtar");
        SocialMediaLoginClass.currentBalance = objOut.GetDouble("currentBalance");
        SocialMediaLoginClass.message = objOut.GetUtfString("message");
        SocialMediaLoginClass.dbResult = objOut.GetBool("dbResult");
        SocialMediaLoginClass.isGameMaintain = objOut.GetInt("isGameMaintain");

        UserStatics.username.Value = SocialMediaLoginClass.userName;
        UserStatics.userId.Value = SocialMediaLoginClass.userId;

        UserStatics.realMoney.Value = objOut.GetDouble("currentBalance");

        if (SocialMediaLoginClass.dbResult)
        {
            SFS.Logout(() => SFS.Login(SocialMediaLoginClass.userName, string.Empty, GameStatics.BlackJackZone, () =>
            {
                loadingIndicator.RemoveProccess("login");
                loadingIndicator.AddProccess("scene", "Loading...");
                SceneManager.LoadSceneAsync(GameStatics.BlackJackScene);
            }, OnLoginFail), OnLoginFail);
        }
        else
        {
            Debug.Log("ocialMediaLoginClass.dbResult------------------false");
        }
    }

    void OnFail(string error)
    {
        Debug.Log("error---------------" + error);
    }

    private string userFbName = string.Empty;

    void FbLogin()
    {
    }

    /// <summary>
    /// Logs out and then disconnects, so the session is closed when the app exits.
    /// </summary>
    void OnApplicationQuit()
    {
        SFS.Logout();
        SFS.Disconnect();
    }

    public void UpgradeQuit()
    {
        Application.Quit();
    }

    /// <summary>
    /// The Escape key (the Android back button) quits the app from this screen.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

}
