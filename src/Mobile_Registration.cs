/*
 * Runs mobile-number sign-up. A shared validator checks the four inputs and then uses two int
 * flags to choose the action. When sendPin is 1, it asks a web service for a PIN, which
 * OnPinResponse writes into pin_Received. When mobileRegister is 1, it checks internet access,
 * connects and logs in to the login zone under the typed username, then sends username, password,
 * country code, number and PIN to MobileSignup. An accepted sign-up logs out, logs in to the lobby
 * zone and loads the lobby scene. A refused one shows the server message and returns to the login
 * canvas.
 */
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Mobile_Registration : MonoBehaviour
{
    public InputField input_Username;
    public InputField input_Country_Code;
    public InputField input_Mobile_Number;
    public InputField input_Password;
    public Text alert;
    public Text pin_Received;

    public GameObject auto_Enter_Pin;
    public GameObject mobile_Registration_Canvas;
    public GameObject Login_Canvas;

    public Button close_Button;
    public Button send_pin;

    /// <summary>
    /// When this is 1, the validator sends a PIN request instead of registering. It is reset to 0
    /// when the request is sent and again when the PIN arrives.
    /// </summary>
    public int sendPin;

    /// <summary>
    /// Set to 1 by On_Mobile_registration and reset to 0 once the connection chain has started.
    /// </summary>
    public int mobileRegister;

    public LoadingIndicator loadingIndicator;

    public void HideAlert()
    {
        alert.text = string.Empty;
    }

    void OnEnable()
    {
    }

    /// <summary>
    /// The subscription made in the validator lasts until this object is destroyed, so it stays
    /// active while the canvas is only hidden.
    /// </summary>
    void OnDestroy()
    {
        SFS.ConnectionToServerLost -= OnConnectionLost;
    }

    /// <summary>
    /// Also unlocks the number field and the send-PIN button that a PIN request locks.
    /// </summary>
    public void Clearfields()
    {
        input_Username.text = string.Empty;
        input_Password.text = string.Empty;
        input_Country_Code.text = string.Empty;
        input_Mobile_Number.text = string.Empty;
        auto_Enter_Pin.SetActive(false);
        input_Mobile_Number.interactable = true;
        send_pin.interactable = true;
    }

    public void OnSignUpCancelSucess(SFSObject dataObj, Sfs2X.Entities.Room room)
    {
        Debug.Log("OnSignUpCancelSucess" + dataObj);
        Clearfields();
        mobile_Registration_Canvas.SetActive(false);
        Login_Canvas.SetActive(true);
    }

    public void OnSignUpCancelFail(string error)
    {
        Debug.Log("OnSignUpCancelFail" + error);
    }

    /// <summary>
    /// Checks run in order and the first failure stops: the all-empty case, then each empty field,
    /// then lengths (username 4–12, password 4–12, number 10–12 characters). For example, number
    /// "98765" is 5 long and shows the number-length message. If both flags are 0, nothing happens.
    /// </summary>
    public void MobileRegistrationvalidation()
    {
        try
        {
            // "All fields are required" appears only when all four fields are empty. If any one is
            // filled, the per-field checks report the first empty one.
            if (input_Username.text == string.Empty && input_Password.text == string.Empty && input_Country_Code.text == string.Empty && input_Mobile_Number.text == string.Empty)
            {
                alert.text = "All fields are required";
                Invoke("HideAlert", 2f);
                return;
            }
            if (input_Username.text == string.Empty)
            {
                alert.text = "Enter Username";
                Invoke("HideAlert", 2f);
                return;
            }
            if (input_Password.text == string.Empty)
            {
                alert.text = "Enter Password";
                Invoke("HideAlert", 2f);
                return;
            }
            if (input_Country_Code.text == string.Empty)
            {
                alert.text = "Enter country code";
                Invoke("HideAlert", 2f);
                return;
            }
            if (input_Mobile_Number.text == string.Empty)
            {
                alert.text = "Enter mobile number";
                Invoke("HideAlert", 2f);
                return;
            }
            if (input_Username.text.Length < 4 || input_Username.text.Length > 12)
            {
                alert.text = "Username should be between 4 to 12 characters";
                Invoke("HideAlert", 2f);
                return;
            }
            if (input_Password.text.Length < 4 || input_Password.text.Length > 12)
            {
                alert.text = "Password should be between 4 to 12 characters";
                Invoke("HideAlert", 2f);
                return;
            }
            if (input_Mobile_Number.text.Length < 10 || input_Mobile_Number.text.Length > 12)
            {
                alert.text = "mobile number should be between 10 to 12 numbers";
                Invoke("HideAlert", 2f);
                return;
            }
            if (sendPin == 1)
            {
                sendPin = 0;
                auto_Enter_Pin.SetActive(true);

                // Country-code text that is not an integer, such as "IN", makes int.Parse throw,
                // and the catch below reports the exception.
                new WebServices.MobilePinRequest(input_Username.text, input_Password.text, int.Parse(input_Country_Code.text), input_Mobile_Number.text, OnPinResponse, OnMobileRegistrationFail);

                // After a PIN is requested, the number cannot be edited or re-sent until
                // Clearfields unlocks both controls.
                input_Mobile_Number.interactable = false;
                send_pin.interactable = false;
                return;
            }
            if (mobileRegister == 1)
            {
                // Removing before adding keeps a single subscription across repeated presses.
                SFS.ConnectionToServerLost -= OnConnectionLost;
                SFS.ConnectionToServerLost += OnConnectionLost;
                ConnectToInternet();
                mobileRegister = 0;
                return;
            }
        }
        catch (Exception e)
        {
            // The exception is reported to the server under the "On_Mobile_registration" method
            // label.
            GameHandlers.Auth.ErrorHandlingRequest
            (
            "On_Mobile_registration",
            "Mobile_Registration",
            e.ToString(),
            ErrorHandlingSuccess,
            ErrorHandlingFail
            );
        }

    }
    /// <summary>
    /// If sendPin is also 1, the PIN branch runs first and returns. mobileRegister then stays 1
    /// until the next call.
    /// </summary>
    public void On_Mobile_registration()
    {
        mobileRegister = 1;
        MobileRegistrationvalidation();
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
        GameHandlers.Auth.MobileSignup(
    input_Username.text,
    pass,
    int.Parse(input_Country_Code.text),
    input_Mobile_Number.text, pin_Received.text,
    OnMobileRegistration,
    OnMobileRegistrationFail
    );
    }

    void OnPasswordEncrypted_PIN(string pass)
    {
        new WebServices.MobilePinRequest(input_Username.text, pass, int.Parse(input_Country_Code.text), input_Mobile_Number.text, OnPinResponse, OnMobileRegistrationFail);
        input_Mobile_Number.interactable = false;
        send_pin.interactable = false;
    }

    /// <summary>
    /// The PIN stored here is the value MobileSignup later sends.
    /// </summary>
    public void OnPinResponse(string pin)
    {
        pin_Received.text = pin;
        sendPin = 0;
    }


    void OnMobileRegistration(SFSObject dataObj, Room room)
    {
        // A refused sign-up shows the server's message; a new account goes on to the lobby.
        if (!dataObj.GetBool("dbResult"))
        {
            alert.text = dataObj.GetString("message");
            Invoke("HideAlert", 2f);
            Clearfields();
            mobile_Registration_Canvas.SetActive(false);
            Login_Canvas.SetActive(true);
        }
        else
        {
            // The new user's id comes from the reply key "UserId", and the user name comes from
            // the input field.
            UserStatics.userId.Value = dataObj.GetInt("UserId");
            UserStatics.username.Value = input_Username.text;
            // Logs out, logs in to the lobby zone with an empty password, then loads the lobby
            // scene. A failure at either step shows the alert.
            SFS.Logout(() => SFS.Login(UserStatics.username.Value, string.Empty, GameStatics.LobbyZone, () => SceneManager.LoadSceneAsync(GameStatics.LobbyScene), OnMobileRegistrationFail), OnMobileRegistrationFail);
        }
    }

    void OnMobileRegistrationFail(string error)
    {
        alert.text = error;
        Invoke("HideAlert", 2f);
    }

    void ConnectToInternet() { StartCoroutine(ConnectToInternet_c()); }
    /// <summary>
    /// The same internet check as the login screen. An error shows a popup whose Retry runs the
    /// check again.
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

    void OnConnectionLost(string error)
    {
        ConnectToInternet();
    }

    void InitSFS()
    {
        // The server login uses the typed username and an empty password. Sign-up itself happens
        // in OnSFSInit.
        SFS.Connect(() => SFS.Login(input_Username.text, string.Empty, GameStatics.LoginZone, OnSFSInit, OnSFSInitFail), OnSFSInitFail);
    }

    void OnSFSInit()
    {
        loadingIndicator.RemoveProccess("sfs");
        // Sends the password as typed together with the PIN received earlier.
        GameHandlers.Auth.MobileSignup(
        input_Username.text,
        input_Password.text,
        int.Parse(input_Country_Code.text),
        input_Mobile_Number.text, pin_Received.text,
        OnMobileRegistration,
        OnMobileRegistrationFail
        );
    }

    void OnSFSInitFail(string error)
    {
        // Retry repeats only the server connection, not the internet check.
        Popup.Show("Couldn't Connect!", "Connection to server failed, please try again in a while.", "Retry", InitSFS);
    }
}
