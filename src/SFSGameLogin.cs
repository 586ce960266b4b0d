/*
 * Drives the login screen. A click validates the fields, encrypts the password through a web
 * service, connects and logs in to the login zone under the typed username, then sends the game's
 * login request with the encrypted password. On success it stores the player's details in
 * UserStatics, logs out and logs back in to the lobby zone, and loads the lobby scene. Every
 * failure callback along this chain is OnLoginFail.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using UnityEngine.SceneManagement;

public class SFSGameLogin : MonoBehaviour
{
    public LoadingIndicator loadingIndicator;

    public InputField usernameField;
    public InputField passwordField;
    public Button loginButon;

    public AvatarSpritesRef avatarSprites;

    // ==========
    void OnEnable()
    {
        loginButon.onClick.AddListener(OnLoginButtonClick);
    }

    void OnDisable()
    {
        loginButon.onClick.RemoveListener(OnLoginButtonClick);
    }

    void OnLoginButtonClick()
    {
        if (string.IsNullOrEmpty(usernameField.text))
        {
            Toast.Show("Enter username");
            return;
        }

        if (string.IsNullOrEmpty(passwordField.text))
        {
            Toast.Show("Enter password");
            return;
        }

        // Runs only after the empty check, so an empty field gets "Enter password" rather than
        // this length message.
        if (!Validation.HasLengthBetween(passwordField.text, 4, 12))
        {
            Toast.Show("Password Length should 4-12 characters");
            return;
        }

        new WebServices.PasswordEncryption(passwordField.text, OnPasswordEncrypted, OnLoginFail);
        // OnLoginFail removes this entry; the success path leaves it in place through the scene
        // load.
        loadingIndicator.AddProccess("login", "Logging you in...");
    }

    /// <summary>
    /// Connects, logs in to the login zone and sends the login request with the encrypted password.
    /// </summary>
    void OnPasswordEncrypted(string pass)
    {
        // The SFS login itself uses an empty password; the encrypted one is sent only in the
        // Auth.Login request.
        SFS.Connect(() => SFS.Login(usernameField.text, string.Empty, GameStatics.LoginZone, () =>
        {
            GameHandlers.Auth.Login(usernameField.text, pass, OnLogin, OnLoginFail);

        }, OnLoginFail), OnLoginFail);
    }


    void OnLogin(SFSObject dataObj, Room room)
    {
        // A databaseGameStatus of 1 stops the login and shows the maintenance popup, whose button
        // quits the application.
        if (dataObj.GetInt("databaseGameStatus") == 1)
        {
            ServerMaintenance.ShowDefaultPopup(Application.Quit);
            return;
        }

        UserStatics.userId.Value = dataObj.GetInt("userDetailId");
        UserStatics.username.Value = SFSExt.GetString(dataObj, "username");
        UserStatics.firstName.Value = SFSExt.GetString(dataObj, "first_name");
        UserStatics.lastName.Value = SFSExt.GetString(dataObj, "last_name");
        UserStatics.realMoney.Value = dataObj.GetDouble("amount");
        UserStatics.avatarId.Value = dataObj.GetInt("useravtar");

        // The sprite is stored only when avatarSprites is assigned; an unknown avatar id gets
        // GetSprite's fallback sprite.
        if (avatarSprites != null)
            UserStatics.avatarSprite.Value = avatarSprites.GetSprite(UserStatics.avatarId.Value);

        // Moves the session from the login zone to the lobby zone by logging out and back in under
        // the stored username.
        SFS.Logout(() =>
        {
            SFS.Login(UserStatics.username.Value, string.Empty, GameStatics.LobbyZone, () =>
            {
                SceneManager.LoadSceneAsync(GameStatics.LobbyScene);

            }, OnLoginFail);

        }, OnLoginFail);
    }

    void OnLoginFail(string error)
    {
        loadingIndicator.RemoveProccess("login");

        // Errors containing "server" in any case are shown unchanged in a popup. Others are mapped
        // before being toasted: "Wrong Password" becomes "Password incorrect" and "Connection
        // timeout" becomes "Request timed out". The "pass" check comes first, so an error with
        // both words becomes "Password incorrect".
        if (error.ToLower().Contains("server"))
        {
            Popup.Show("NOTICE!", error, "Ok");
            return;
        }

        if (error.ToLower().Contains("pass"))
            error = "Password incorrect";
        else if (error.ToLower().Contains("timeout"))
            error = "Request timed out";

        Toast.Show(error);
    }

    void OnConnectionLost(string error)
    {
    }

    void OnApplicationQuit()
    {
        SFS.Logout(null, null);
        SFS.Disconnect(null);
    }

    /// <summary>
    /// Loads the lobby scene after a two-second delay behind a "lobby" loading entry, without
    /// contacting the server.
    /// </summary>
    void DummyLogin()
    {
        loadingIndicator.AddProccess("lobby", "Loading Lobby...");

        new Delayed.Action(() =>
        {
            SceneManager.LoadSceneAsync(GameStatics.LobbyScene);
        },

        2);
    }
}
