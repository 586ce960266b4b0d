/*
 * Drives login, registration and the connection wrapper through the Play harness. LoginTests
 * starts each case with AtLogin, which resets the shared statics, the Facebook account and the
 * device position, runs optional lines during Splash and waits for Login. Tests then type, click
 * and queue reply, fail or web answers. They check the recorded requests, logins and web calls
 * together with the scene, zone and room reached. SfsRuleTests covers when callbacks and events
 * fire, how failures and drops reach waiting calls, zone switching and UserStatics change notices.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Facebook.Unity;
using Server;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class LoginTests
{
    /// <summary>
    /// Path prefix for the controls on the login canvas.
    /// </summary>
    const string L = "Canvas/LoginCanvas/";
    /// <summary>
    /// A successful member-login answer with no maintenance, first login set and a balance of 100.
    /// Tests use it as it stands, or rewrite dbResult and the message to make a refusal.
    /// </summary>
    const string SocialReply = "reply SocialMediaLogin {\"isGameMaintain\":0,\"userId\":9,\"socialId\":\"s\",\"userName\":\"bobby\",\"userAvtar\":\"\",\"message\":\"ok\",\"currentBalance\":100,\"dbResult\":true,\"isFirstLogin\":1}";

    /// <summary>Starts afresh and runs to the Login scene; lines run at the Splash scene first.</summary>
    static void AtLogin(params string[] before)
    {
        Play.Start();
        // Statics outlive each test, so the previous test's identity is cleared before the scene
        // reads it.
        UserStatics.loginId.Value = UserStatics.userFbFirstName.Value = UserStatics.userFbLastName.Value = UserStatics.Email.Value = null;
        UserStatics.username.Value = null;
        // The account and the position are reset here and again where DevicePosition finishes. A
        // test therefore only gets an account or a position from its own signin or location line.
        FB.account = null;
        FB.LogOut();
        Input.location.Set(float.NaN, float.NaN);
        // A placeholder is added only for a name that has no registered scene. A full Lobby scene
        // registered elsewhere is kept, and each flow can still load its next scene.
        foreach (string scene in new[] { "Lobby", "BlackJack" })
            if (!Player.scenes.Any(s => s.name == scene)) Player.scenes.Add((scene, () => Host.Obj("Placeholder")));
        // These lines run while Splash is showing, so a location or web answer is in place for
        // Login's start-up work.
        Play.Do(before);
        // Splash hands over to Login within this much simulated time, as the assertion below
        // checks.
        Play.Do("wait 4.1");
        Assert.Equal("Login", Player.activeScene);
    }


    [Fact]
    public void LobbyLoginEncryptsThePasswordLogsInAndLoadsTheLobby()
    {
        AtLogin();
        // The typed password goes first to the encryption web call, and only that call's result
        // reaches the Login request as the password.
        Play.Do("type " + L + "Username alice", "type " + L + "Password secret1", "click " + L + "LobbyLogin", "wait 0.1",
            "web password_encryption {\"status\":1,\"password\":\"ENC-secret1\"}", "wait 0.1");
        Assert.Contains(GameServer.WebRequests, r => r.Contains("password_encryption password=secret1"));
        Assert.Equal("ENC-secret1", Sent("Login").GetUtfString("password"));
        Assert.Equal("alice", Sent("Login").GetUtfString("userName"));
        // databaseGameStatus 0 lets the login go on. The reply's id and amount land in the
        // statics, and Lobby loads in the lobby zone.
        Play.Do("reply Login {\"databaseGameStatus\":0,\"userDetailId\":7,\"username\":\"alice\",\"first_name\":\"Al\",\"last_name\":\"Ice\",\"amount\":250.5,\"useravtar\":2}", "wait 0.2");
        Assert.Equal("Lobby", Player.activeScene);
        Assert.Equal(GameStatics.LobbyZone, SFS.currentZone);
        Assert.Equal(7, UserStatics.userId.Value);
        Assert.Equal(250.5, UserStatics.realMoney.Value);
    }

    [Fact]
    public void LobbyLoginChecksTheFieldsAndShowsServerErrors()
    {
        AtLogin();
        // The checks run in order: username, password, then the 4-12 length rule, which the
        // 3-letter abc fails. None of these failures calls encryption.
        Play.Do("click " + L + "LobbyLogin");
        Assert.Equal("Enter username", Play.Text("Canvas/Toast/Message"));
        Play.Do("type " + L + "Username alice", "click " + L + "LobbyLogin");
        Assert.Equal("Enter password", Play.Text("Canvas/Toast/Message"));
        Play.Do("type " + L + "Password abc", "click " + L + "LobbyLogin");
        Assert.Equal("Password Length should 4-12 characters", Play.Text("Canvas/Toast/Message"));
        Assert.DoesNotContain(GameServer.WebRequests, r => r.Contains("password_encryption"));

        // With encryption answered, a failed Login shows the constant Password incorrect toast
        // rather than the server's text, and clears the loader.
        Play.Do("type " + L + "Password abcd", "web password_encryption {\"status\":1,\"password\":\"E\"}", "fail Login Wrong password",
            "click " + L + "LobbyLogin", "wait 0.2");
        Assert.Equal("Password incorrect", Play.Text("Canvas/Toast/Message"));
        Assert.False(Shown("Canvas/Loading/Overlay"));

        // Encryption status 0 shows the web answer's message in a popup.
        Play.Do("web password_encryption {\"status\":0,\"message\":\"Encryption server down\"}", "click " + L + "LobbyLogin", "wait 0.2");
        Assert.Equal("Encryption server down", Play.Text("Canvas/Popup/Message"));

        // databaseGameStatus 1 brings up the maintenance popup, and its Button1 quits the app.
        Play.Do("web password_encryption {\"status\":1,\"password\":\"E\"}", "reply Login {\"databaseGameStatus\":1}", "click " + L + "LobbyLogin", "wait 0.2");
        Assert.Equal("Servers Under Maintenance", Play.Text("Canvas/Popup/Title"));
        Play.Do("click Canvas/Popup/Button1");
        Assert.True(Player.quit);
    }

    [Fact]
    public void MemberLoginReachesTheBlackJackTable()
    {
        AtLogin();
        // Member login first logs in to the login zone with the plain credentials, then sends
        // SocialMediaLogin with registerfrom Email. The 2-letter password is not rejected on this
        // path.
        Play.Do("type " + L + "Username bobby", "type " + L + "Password pw", "click " + L + "Login", "wait 0.2");
        Assert.Contains(("bobby", "pw", GameStatics.LoginZone), GameServer.Logins);
        Assert.Equal("bobby", Sent("SocialMediaLogin").GetUtfString("userName"));
        Assert.Equal("Email", Sent("SocialMediaLogin").GetUtfString("registerfrom"));
        // No table: the loader goes, the error shows, and logging in again goes on to a table.
        Play.Do("fail GetRoomForBJ No table free", SocialReply, "wait 0.3");
        Assert.Equal("No table free", Play.Text("Canvas/Alert"));
        Assert.False(Shown("Canvas/Loading/Overlay"));
        // A second login reaches the lobby zone after the social answer, before any table is
        // assigned.
        Play.Do("click " + L + "Login", "wait 0.2", SocialReply, "wait 0.2");
        Assert.Equal(GameStatics.LobbyZone, SFS.currentZone);
        // The tableName from GetRoomForBJ is the room joined in the BlackJack zone, and
        // isFirstLogin 1 is stored as isFirstUser.
        Play.Do("reply GetRoomForBJ {\"tableName\":\"bj_table_1\"}", "wait 0.3");
        Assert.Equal("BlackJack", Player.activeScene);
        Assert.Equal(GameStatics.BlackJackZone, SFS.currentZone);
        Assert.Equal("bj_table_1", SFS.currentRoom.Name);
        Assert.Equal("bobby", UserStatics.username.Value);
        Assert.Equal(1, UserStatics.isFirstUser);
    }

    [Fact]
    public void MemberLoginAlertsMaintenanceAndFailure()
    {
        AtLogin();
        // Each alert pairs with the username and password typed at the same index: both empty,
        // password empty, a 3-letter username, then username empty.
        string[] alerts =
        {
            "All fields are required", "Enter Password", "Username should be between 4 to 12 characters", "Enter Username"
        };
        string[][] typed = { new[] { "", "" }, new[] { "bobby", "" }, new[] { "bob", "pw" }, new[] { "", "pw" } };
        for (int i = 0; i < alerts.Length; i++)
        {
            Play.Do("type " + L + "Username " + typed[i][0], "type " + L + "Password " + typed[i][1], "click " + L + "Login");
            Assert.Equal(alerts[i], Play.Text("Canvas/Alert"));
        }
        // Alerts clear after two seconds.
        Play.Do("wait 2.1");
        Assert.Equal("", Play.Text("Canvas/Alert"));

        // The loop left pw in the password field, so only the username is typed. A failed
        // SocialMediaLogin shows its error text.
        Play.Do("type " + L + "Username bobby", "fail SocialMediaLogin Database unavailable", "click " + L + "Login", "wait 0.2");
        Assert.Equal("Database unavailable", Play.Text("Canvas/Alert"));
        // The rewritten reply has dbResult false and the message Wrong password. That message is
        // shown as the alert, with the loader hidden.
        Play.Do(SocialReply.Replace("true", "false").Replace("ok", "Wrong password"), "click " + L + "Login", "wait 0.2");
        Assert.Equal("Wrong password", Play.Text("Canvas/Alert"));
        Assert.False(Shown("Canvas/Loading/Overlay"));
        // isGameMaintain 1 opens the maintenance panel instead, and its Quit button ends the app.
        Play.Do("reply SocialMediaLogin {\"isGameMaintain\":1}", "click " + L + "Login", "wait 0.2");
        Assert.True(Shown("Canvas/MaintenancePanel"));
        Assert.False(Shown("Canvas/Loading/Overlay"));
        Play.Do("click Canvas/MaintenancePanel/Quit");
        Assert.True(Player.quit);
    }

    [Fact]
    public void FacebookLoginSignsInAndReachesTheTable()
    {
        AtLogin();
        // Without a signed-in account, the Facebook button sends nothing to the game server.
        Play.Do("click " + L + "Facebook", "wait 0.2");
        Assert.Empty(GameServer.Requests);
        // After signin, the account id becomes the userName, sent with the first name, the email
        // and registerfrom facebook. The avatar is the large picture address built from that id.
        Play.Do("signin 1000123 Carol Smith carol@example.com", "click " + L + "Facebook", "wait 0.2");
        SFSObject sent = Sent("SocialMediaLogin");
        Assert.Equal("1000123", sent.GetUtfString("userName"));
        Assert.Equal("Carol", sent.GetUtfString("fname"));
        Assert.Equal("carol@example.com", sent.GetUtfString("email"));
        Assert.Equal("facebook", sent.GetUtfString("registerfrom"));
        Assert.Equal("https://graph.facebook.com/1000123/picture?type=large", sent.GetUtfString("avtar"));
        // From there the flow follows the member path to a table.
        Play.Do(SocialReply, "wait 0.2", "reply GetRoomForBJ {\"tableName\":\"bj_2\"}", "wait 0.3");
        Assert.Equal("BlackJack", Player.activeScene);
    }

    [Fact]
    public void EmailRegistrationSendsTheFieldsAndFollowsDbResult()
    {
        AtLogin();
        const string E = "Canvas/EmailRegistrationCanvas/";
        // Registration sends the username, password and email under the keys checked below.
        Play.Do("click " + L + "EmailRegistration", "type " + E + "Username dave", "type " + E + "Email dave@example.com",
            "type " + E + "Password pass99", "click " + E + "Register", "wait 0.2");
        SFSObject sent = Sent("EmailSignUpNew");
        Assert.Equal(new[] { "dave", "pass99", "dave@example.com" }, new[] { sent.GetUtfString("username"), sent.GetUtfString("password"), sent.GetUtfString("emailId") });
        // A refused sign-up shows the server's message and logs no one in.
        Play.Do("reply EmailSignUpNew {\"dbResult\":false,\"message\":\"Username taken\"}", "wait 0.3");
        Assert.Equal("Username taken", Play.Text("Canvas/Alert"));
        Assert.Equal(GameStatics.LoginZone, SFS.currentZone);
        Assert.True(Shown("Canvas/LoginCanvas"));
        Assert.False(Shown("Canvas/EmailRegistrationCanvas"));

        // A new user: no balance was ever set in this run.
        typeof(UserStatics.Observable<double>).GetField("value", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(UserStatics.realMoney, null);
        // Clearing the private value field through reflection skips the setter, so no Updated
        // notice fires. On success, UserId 31 is stored, the user logs in to the lobby zone with
        // an empty password, and Lobby loads.
        Play.Do("click " + L + "EmailRegistration", "type " + E + "Username dave", "type " + E + "Email dave@example.com",
            "type " + E + "Password pass99", "click " + E + "Register", "wait 0.2", "reply EmailSignUpNew {\"dbResult\":true,\"UserId\":31}", "wait 0.3");
        Assert.Equal(2, GameServer.Requests.Count(r => r.Cmd == "EmailSignUpNew"));
        Assert.Equal(31, UserStatics.userId.Value);
        Assert.Contains(("dave", "", GameStatics.LobbyZone), GameServer.Logins);
        Assert.Equal("Lobby", Player.activeScene);
        // The lobby then behaves as for any user: the balance comes from GetUserDetails, and the
        // registration password can be entered as the old one in a change that ends in
        // PasswordUpdate.
        Play.Do("reply GetUserDetails {\"real_money\":75}", "wait 0.1", "click Canvas/Header/ChangePassword",
            "type Canvas/ChangePasswordPanel/OldPassword pass99", "type Canvas/ChangePasswordPanel/NewPassword secret1",
            "type Canvas/ChangePasswordPanel/ConfirmPassword secret1", "click Canvas/ChangePasswordPanel/Change",
            "web password_encryption {\"status\":1,\"password\":\"O\"}", "wait 0.1", "web password_encryption {\"status\":1,\"password\":\"N\"}", "wait 0.1");
        Assert.Equal("75", Play.Text("Canvas/Header/Balance"));
        Assert.Equal("N", Sent("PasswordUpdate").GetUtfString("newPassword"));
    }

    [Fact]
    public void MobileRegistrationShowsThePinThenSignsUp()
    {
        AtLogin();
        const string M = "Canvas/MobileRegistrationCanvas/";
        // A 5-digit number fails the 10-12 digit check before any pin request is made.
        Play.Do("click " + L + "MobileRegistration", "type " + M + "Username erin", "type " + M + "Password pw1234",
            "type " + M + "CountryCode 91", "type " + M + "MobileNumber 98765", "click " + M + "SendPin");
        Assert.Equal("mobile number should be between 10 to 12 numbers", Play.Text("Canvas/Alert"));
        // The pin request posts the user name, password, country code and number. The returned pin
        // is filled in automatically, and SendPin is disabled.
        Play.Do("type " + M + "MobileNumber 9876543210", "click " + M + "SendPin", "wait 0.1", "web mobile_pin_request {\"status\":1,\"pin\":\"4321\"}", "wait 0.1");
        Assert.Contains(GameServer.WebRequests, r => r.Contains("mobile_pin_request user_name=erin&password=pw1234&country_code=91&mobile_no=9876543210"));
        Assert.Equal("4321", Play.Text(M + "AutoEnterPin/Pin"));
        Assert.False(Play.Find(M + "SendPin").GetComponent<Button>().interactable);

        // The sign-up carries the pin and the country code as the integer 91.
        Play.Do("click " + M + "Register", "wait 0.2");
        SFSObject sent = Sent("MobileSignUpNew");
        Assert.Equal("4321", sent.GetUtfString("pin"));
        Assert.Equal(91, sent.GetInt("country_code"));
        // A refusal shows the message and returns to the login canvas, still in the login zone.
        Play.Do("reply MobileSignUpNew {\"dbResult\":false,\"message\":\"Number taken\"}", "wait 0.3");
        Assert.Equal("Number taken", Play.Text("Canvas/Alert"));
        Assert.Equal(GameStatics.LoginZone, SFS.currentZone);
        Assert.True(Shown("Canvas/LoginCanvas"));
        // A fresh attempt answered with dbResult true logs the new user in to the lobby zone with
        // an empty password and loads Lobby.
        Play.Do("click " + L + "MobileRegistration", "type " + M + "Username erin", "type " + M + "Password pw1234",
            "type " + M + "CountryCode 91", "type " + M + "MobileNumber 9876543210", "click " + M + "Register", "wait 0.2",
            "reply MobileSignUpNew {\"dbResult\":true,\"UserId\":32}", "wait 0.3");
        Assert.Contains(("erin", "", GameStatics.LobbyZone), GameServer.Logins);
        Assert.Equal("Lobby", Player.activeScene);
    }

    [Fact]
    public void ForgotPasswordShowsTheServersMessage()
    {
        AtLogin();
        const string F = "Canvas/ForgotPasswordCanvas/";
        // The panel is closed and reopened first; then an empty submit gives the email alert.
        Play.Do("click " + L + "ForgotPassword", "click " + F + "Close", "click " + L + "ForgotPassword", "click " + F + "Submit");
        Assert.Equal("Please Enter E-mail ID", Play.Text("Canvas/Alert"));
        // The email is posted URL-encoded, and status 0 shows the server's message.
        Play.Do("type " + F + "Email dave@example.com", "click " + F + "Submit", "wait 0.1",
            "web forgot_password {\"status\":0,\"message\":\"No account with this e-mail\"}", "wait 0.1");
        Assert.Single(GameServer.WebRequests, r => r.Contains("forgot_password type=email&email=dave%40example.com"));
        Assert.Equal("No account with this e-mail", Play.Text("Canvas/Alert"));
        // Status 1 shows its message and empties the email field. This flow sends no game-server
        // request at all.
        Play.Do("web forgot_password {\"status\":1,\"message\":\"Mail sent\"}", "click " + F + "Submit", "wait 0.2");
        Assert.Equal("Mail sent", Play.Text("Canvas/Alert"));
        Assert.Equal("", Play.Find(F + "Email").GetComponent<InputField>().text);
        Assert.Empty(GameServer.Requests);
    }

    [Fact]
    public void PanelButtonsSwitchCanvasesAndClearTheLoginFields()
    {
        AtLogin();
        foreach (string panel in new[] { "EmailRegistration", "MobileRegistration", "ForgotPassword" })
        {
            // Each panel button hides the login canvas and shows its own. Closing the panel
            // returns to login with the username typed earlier gone.
            Play.Do("type " + L + "Username someone", "click " + L + panel);
            Assert.False(Shown("Canvas/LoginCanvas"));
            Assert.True(Shown("Canvas/" + panel + "Canvas"));
            Play.Do("click Canvas/" + panel + "Canvas/Close");
            Assert.True(Shown("Canvas/LoginCanvas"));
            Assert.False(Shown("Canvas/" + panel + "Canvas"));
            Assert.Equal("", Play.Find(L + "Username").GetComponent<InputField>().text);
        }
    }

    [Fact]
    public void DevicePositionReachesTheLoginAndTheCityLookup()
    {
        // Culture is process-wide, so the finally block restores it, together with the position
        // statics, for later tests.
        CultureInfo culture = CultureInfo.CurrentCulture;
        try
        {
            // A failed lookup ends quietly.
            Debug.lines.Clear();
            // A 503 from the city lookup must leave no logged exception.
            AtLogin("location 1 2", "web geocode !503 Service Unavailable");
            Play.Do("wait 0.5");
            Assert.False(Play.Logged("exception: "));
            // A device whose numbers take a decimal comma.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            // Under de-DE, the lookup address and the SocialMediaLogin fields still carry 12.97
            // and 77.59 with a dot, so these numbers are formatted independently of culture. The
            // comma in latlng only separates the two values.
            AtLogin("location 12.97 77.59", "web geocode {\"results\":[{\"address_components\":[{\"long_name\":\"Bengaluru Urban\",\"types\":[\"administrative_area_level_2\"]},{\"long_name\":\"Karnataka\",\"types\":[\"administrative_area_level_1\"]}]}]}");
            Play.Do("wait 0.5");
            Assert.Contains(GameServer.WebRequests, r => r.Contains("latlng=12.97,77.59&"));
            Assert.Equal(12.97f, GetPlayerLocation.playerLatitude);
            Assert.Equal(77.59f, GetPlayerLocation.playerLongitude);
            // The city is read from the administrative_area_level_2 component and the state from
            // administrative_area_level_1.
            Assert.Equal("Bengaluru Urban", GetPlayerLocation.cityName);
            Assert.Equal("Karnataka", GetPlayerLocation.stateName);
            Play.Do("type " + L + "Username bobby", "type " + L + "Password pw", "click " + L + "Login", "wait 0.2");
            Assert.Equal("12.97", Sent("SocialMediaLogin").GetUtfString("latitute"));
            Assert.Equal("77.59", Sent("SocialMediaLogin").GetUtfString("longitute"));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
            Input.location.Set(float.NaN, float.NaN);
            // Puts the position statics back to set values, so tests that read them do not see
            // this test's numbers.
            GetPlayerLocation.playerLatitude = 26.9124f;
            GetPlayerLocation.playerLongitude = 75.7870f;
        }
    }

    [Fact]
    public void ReconnectionRetryRejoinsAndClearsTheIndicator()
    {
        AtLogin();
        GameObject canvas = Play.Find("Canvas");
        // The component is wired by hand: the popup, the loading indicator and the Retry button
        // are set explicitly, and the statics name the zone and room to rejoin.
        Reconnection reconnection = Host.Add<Reconnection>("Reconnection", canvas);
        reconnection.popup = Host.Obj("ReconnectPopup", canvas);
        reconnection.loadingIndicator = LoadingIndicator.StaticInstance;
        Host.Btn("Retry", reconnection.popup, reconnection.OnRetryClick);
        Reconnection.zoneToJoin = GameStatics.ShanLobbyZone;
        Reconnection.roomToJoin = GameStatics.LobbyRoom;
        UserStatics.username.Value = "bobby";
        // Retry rejoins the given zone and room within 4.2 s and hides the popup and the loader.
        Play.Do("click Canvas/ReconnectPopup/Retry", "wait 4.2");
        Assert.Equal(GameStatics.ShanLobbyZone, SFS.currentZone);
        Assert.Equal(GameStatics.LobbyRoom, SFS.currentRoom.Name);
        Assert.False(Shown("Canvas/ReconnectPopup"));
        Assert.False(Shown("Canvas/Loading/Overlay"));
        // Log lines naming ShanLobby are counted before and after 16 more seconds. An equal count
        // shows that no later attempt runs once the retry has succeeded.
        int fallbacks = Debug.lines.Count(l => l.Contains("ShanLobby"));
        Play.Do("wait 16");
        Assert.Equal(fallbacks, Debug.lines.Count(l => l.Contains("ShanLobby")));
    }

    [Fact]
    public void LogOutAndQuit()
    {
        AtLogin();
        bool loggedIn = false;
        // Login calls its success callback after a wait, not inside the call.
        SFS.Login("bobby", "", GameStatics.LobbyZone, () => loggedIn = true, null);
        Play.Do("wait 0.1");
        Assert.True(loggedIn);
        // sfslogout ends the session and logs its success line.
        Host.Add<LogOut>("LogOut", Play.Find("Canvas")).sfslogout();
        Play.Do("wait 0.1");
        Assert.False(SFS.loggedIn);
        Assert.True(Play.Logged("Logout SuccessFull"));

        // Escape quits the app and disconnects, and leaves no key held.
        Play.Do("key Escape");
        Assert.True(Player.quit);
        Assert.False(SFS.connected);
        Assert.Empty(Input.keysDown);
        AtLogin();
        // The Exit button also quits, from a fresh Login scene.
        Play.Do("click Canvas/Exit");
        Assert.True(Player.quit);
    }

    [Fact]
    public void GetAllGamesAsksTheServer()
    {
        AtLogin();
        SFSObject games = null;
        // GetAllGames is called from the login callback, so it goes out in the lobby zone, and the
        // reply's data reaches the handler unchanged.
        SFS.Login("bobby", "", GameStatics.LobbyZone, () => GameHandlers.Lobby.GetAllGames((data, room) => games = data, null), null);
        Play.Do("wait 0.1", "reply GetAllGames {\"games\":[\"BlackJack\"]}", "wait 0.1");
        Assert.Equal(new[] { "BlackJack" }, games.GetUtfStringArray("games"));
    }

    [Fact]
    public void MaintenancePopupAndErrorReport()
    {
        AtLogin();
        // gameMaintain 1 counts as maintenance and shows the message in the popup, while 0 reports
        // no maintenance.
        SFSObject down = new SFSObject();
        down.PutInt("gameMaintain", 1);
        down.PutUtfString("message", "Back at noon");
        Assert.True(ServerMaintenance.IsUnderMaintenance(down));
        Assert.Equal("Back at noon", Play.Text("Canvas/Popup/Message"));
        down.PutInt("gameMaintain", 0);
        Assert.False(ServerMaintenance.IsUnderMaintenance(down));

        // With a login-zone session open, the non-numeric country code IN makes the pin request
        // raise a FormatException. It is reported through StoreDBErrorHandler with the class name
        // and the error text, and the popup's Button1 then quits.
        SFS.Login("erin", "", GameStatics.LoginZone, null, null);
        const string M = "Canvas/MobileRegistrationCanvas/";
        Play.Do("wait 0.1", "click " + L + "MobileRegistration", "type " + M + "Username erin", "type " + M + "Password pw1234",
            "type " + M + "CountryCode IN", "type " + M + "MobileNumber 9876543210", "click " + M + "SendPin");
        Assert.Equal("Mobile_Registration", Sent("StoreDBErrorHandler").GetUtfString("class_name"));
        Assert.Contains("FormatException", Sent("StoreDBErrorHandler").GetUtfString("error_log"));
        Play.Do("click Canvas/Popup/Button1");
        Assert.True(Player.quit);
    }
}

public class SfsRuleTests
{
    /// <summary>
    /// Logs in to the lobby zone and waits, so each rule test starts connected.
    /// </summary>
    static void Connected()
    {
        Play.Start();
        SFS.Login("bobby", "", GameStatics.LobbyZone, null, null);
        Play.Do("wait 0.1");
        Assert.Equal(GameStatics.LobbyZone, SFS.currentZone);
    }

    [Fact]
    public void RepliesGoToTheirCallbacksLaterAndEveryMessageToTheEvent()
    {
        Connected();
        List<string> seen = new List<string>(), events = new List<string>();
        Action<string, SFSObject, Room> onEvent = (cmd, data, room) => events.Add(cmd);
        SFS.ExtensionResponseReceived += onEvent;
        try
        {
            // A reply queued before the call still answers that call.
            Play.Do("reply A {\"n\":1}");
            SFS.CallExtension("A", new SFSObject(), (data, room) => seen.Add("A" + data.GetInt("n")), e => seen.Add("fail " + e));
            SFS.CallExtension("B", new SFSObject(), null, (data, room) => seen.Add("B" + data.GetInt("n")), e => seen.Add("fail " + e));
            SFS.CallExtension("C", new SFSObject(), null, null);
            // Callbacks never run inside CallExtension; they wait for simulated time to pass.
            Assert.Empty(seen);
            // ExtensionResponseReceived sees every message in delivery order, including C, which
            // has no callbacks, and the push. C is listed before B because its reply came first,
            // even though B was called first.
            Play.Do("reply C {}", "reply B {\"n\":2}", "push Info {}", "wait 0.1");
            Assert.Equal(new[] { "A1", "B2" }, seen);
            Assert.Equal(new[] { "A", "C", "B", "Info" }, events);
        }
        finally
        {
            SFS.ExtensionResponseReceived -= onEvent;
        }
    }

    [Fact]
    public void FailuresComeOnceAndADropFailsWhatWaits()
    {
        Connected();
        List<string> seen = new List<string>();
        Action<string> onLost = e => seen.Add("lost");
        SFS.ConnectionToServerLost += onLost;
        try
        {
            // The failure text reaches the failure callback exactly once, with no success call.
            Play.Do("fail X Server error");
            SFS.CallExtension("X", new SFSObject(), (d, r) => seen.Add("ok"), e => seen.Add(e));
            SFS.CallExtension("Y", new SFSObject(), (d, r) => seen.Add("ok"), e => seen.Add("Y failed"));
            // The drop fails the still-waiting Y before the lost event fires, and the reply given
            // after the drop reaches no callback.
            Play.Do("wait 0.1", "drop", "wait 0.1", "reply Y {}", "wait 0.1");
            Assert.Equal(new[] { "Server error", "Y failed", "lost" }, seen);
            Assert.False(SFS.connected);
        }
        finally
        {
            SFS.ConnectionToServerLost -= onLost;
        }
    }

    [Fact]
    public void SwitchZoneAndLoginWhenAlreadyLoggedIn()
    {
        Connected();
        bool same = false, other = false, again = false;
        // Switching to the current zone still calls back, and switching to a different zone
        // changes currentZone.
        SFS.SwitchZone(GameStatics.LobbyZone, () => same = true, null);
        Play.Do("wait 0.1");
        Assert.True(same);
        SFS.SwitchZone(GameStatics.BlackJackZone, () => other = true, null);
        Play.Do("wait 0.1");
        Assert.True(other);
        Assert.Equal(GameStatics.BlackJackZone, SFS.currentZone);
        // Login while already logged in succeeds and moves to the requested zone.
        SFS.Login("carol", "", GameStatics.LoginZone, () => again = true, null);
        Play.Do("wait 0.1");
        Assert.True(again);
        Assert.Equal(GameStatics.LoginZone, SFS.currentZone);
    }

    [Fact]
    public void UserStaticsTellChangesAndSfsExtToleratesMissingKeys()
    {
        Play.Start();
        int updates = 0;
        Action count = () => updates++;
        UserStatics.realMoney.Updated += count;
        // Updated fires on every set, even when the value is unchanged, so two sets of 5 count 2.
        UserStatics.realMoney.Value = 5;
        UserStatics.realMoney.Value = 5;
        UserStatics.realMoney.Updated -= count;
        Assert.Equal(2, updates);
        SFSObject data = new SFSObject();
        data.PutUtfString("name", "x");
        // A missing key reads as null instead of throwing, and SFSExt.GetString reads a value
        // stored with PutUtfString.
        Assert.Null(data.GetString("missing"));
        Assert.Equal("x", SFSExt.GetString(data, "name"));
    }
}
