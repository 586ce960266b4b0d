// Scene file of the Login scene: the login canvas (member login and lobby login share its fields), the e-mail and
// mobile registration and forgot-password canvases, one alert line over them all, the maintenance panel, the device
// location, and Exit.
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
    [Scene("Login")]
    static void LoginScene()
    {
        GameObject canvas = Obj("Canvas");
        Common(canvas);
        // Passing true lets the search also return a LoadingIndicator on an inactive object. The
        // one found is shared by the member login, the lobby login and both registration
        // components.
        LoadingIndicator loading = canvas.GetComponentInChildren<LoadingIndicator>(true);
        Text alert = Label("Alert", canvas);

        // Only the login canvas is made without the false argument. Each Close button below
        // switches its own canvas off and this one back on.
        GameObject login = Obj("LoginCanvas", canvas);
        GameObject email = Obj("EmailRegistrationCanvas", canvas, false);
        GameObject mobile = Obj("MobileRegistrationCanvas", canvas, false);
        GameObject forgot = Obj("ForgotPasswordCanvas", canvas, false);
        GameObject maintenance = Obj("MaintenancePanel", canvas, false);

        Member_login member = login.AddComponent<Member_login>();
        member.username = Field("Username", login);
        member.password = Field("Password", login);
        member.alert = alert;
        // Kept so the location component can be given this button's object at the end.
        Button memberLogin = Btn("Login", login, member.On_Login);
        SFSGameLogin lobbyLogin = login.AddComponent<SFSGameLogin>();
        // The lobby login reads the very same InputFields as the member login, so one username and
        // password entry serves both the Login and LobbyLogin buttons.
        lobbyLogin.usernameField = member.username;
        lobbyLogin.passwordField = member.password;
        lobbyLogin.loginButon = Btn("LobbyLogin", login);
        lobbyLogin.avatarSprites = LobbyAvatars();
        lobbyLogin.loadingIndicator = member.loadingIndicator = loading;
        Btn("Facebook", login, member.StartingToInitializeFb);
        member.emailRegistrationButton = Btn("EmailRegistration", login, member.Email_registration_button);
        member.mobileRegistrationButton = Btn("MobileRegistration", login, member.Mobile_registration_button);
        member.forgotPassworButton = Btn("ForgotPassword", login, member.Forgot_password_button);
        member.loginCanvas = login;
        member.emailRegistrationCanvas = email;
        member.mobile_RegistrationCanvas = mobile;
        member.forgotPasswordCanvas = forgot;
        member.maintenancePanel = maintenance;
        Label("Message", maintenance, "Servers under maintenance");
        // The maintenance panel offers only Quit, wired to the member login's UpgradeQuit.
        Btn("Quit", maintenance, member.UpgradeQuit);

        Email_registration emailReg = email.AddComponent<Email_registration>();
        emailReg.input_username = Field("Username", email);
        emailReg.input_email = Field("Email", email);
        emailReg.input_password = Field("Password", email);
        emailReg.alert = alert;
        // Register, like the forgot-password Submit, gets no click action here and is only handed
        // to its component.
        emailReg.registrationButton = Btn("Register", email);
        emailReg.close_Button = Btn("Close", email, () => { email.SetActive(false); login.SetActive(true); });
        emailReg.email_Registration_Canvas = email;
        emailReg.Login_Canvas = login;
        emailReg.loadingIndicator = loading;

        Mobile_Registration mobileReg = mobile.AddComponent<Mobile_Registration>();
        mobileReg.input_Username = Field("Username", mobile);
        mobileReg.input_Country_Code = Field("CountryCode", mobile);
        mobileReg.input_Mobile_Number = Field("MobileNumber", mobile);
        mobileReg.input_Password = Field("Password", mobile);
        mobileReg.alert = alert;
        // SendPin runs MobileRegistrationvalidation. The pin label lives inside AutoEnterPin,
        // which is created with the false argument.
        mobileReg.send_pin = Btn("SendPin", mobile, mobileReg.MobileRegistrationvalidation);
        mobileReg.auto_Enter_Pin = Obj("AutoEnterPin", mobile, false);
        mobileReg.pin_Received = Label("Pin", mobileReg.auto_Enter_Pin);
        Btn("Register", mobile, mobileReg.On_Mobile_registration);
        // Clears the fields through the component before swapping canvases. The forgot-password
        // Close does the same with Clear_fields, while the email Close only swaps canvases.
        mobileReg.close_Button = Btn("Close", mobile, () => { mobileReg.Clearfields(); mobile.SetActive(false); login.SetActive(true); });
        mobileReg.mobile_Registration_Canvas = mobile;
        mobileReg.Login_Canvas = login;
        mobileReg.sendPin = 1;
        mobileReg.loadingIndicator = loading;

        Forgot_password forgotPass = forgot.AddComponent<Forgot_password>();
        forgotPass.input_Email_Id = Field("Email", forgot);
        forgotPass.alert = alert;
        forgotPass.forgot_Password_Button = Btn("Submit", forgot);
        Btn("Close", forgot, () => { forgotPass.Clear_fields(); forgot.SetActive(false); login.SetActive(true); });

        GetPlayerLocation location = Add<GetPlayerLocation>("Location", canvas);
        location.loader = Obj("Loader", location.gameObject, false);
        // The location component gets the object of the member Login button built above, not the
        // LobbyLogin one.
        location.loginButton = memberLogin.gameObject;
        // The Exit component is created under the canvas, and its OnExit becomes the Exit button's
        // action.
        Btn("Exit", canvas, Add<Exit>("ExitHandler", canvas).OnExit);
    }
}
