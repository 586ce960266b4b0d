// Scene file of the Lobby: profile header, game titles, profile and password panels, inbox, support, sound toggles.
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
    /// <summary>
    /// Cache for the avatar asset. It is static, so the one instance LobbyAvatars builds is what
    /// both the Lobby scene's avatar items and the Login scene's lobby login receive.
    /// </summary>
    static AvatarSpritesRef lobbyAvatars;

    /// <summary>The avatar sprites asset: ids 1-6, sprites avatar1-avatar6.</summary>
    public static AvatarSpritesRef LobbyAvatars()
    {
        // Returning the cached asset keeps every caller on the same instance. Without this check
        // each call would create a fresh ScriptableObject with its own sprites.
        if (lobbyAvatars != null) return lobbyAvatars;
        lobbyAvatars = ScriptableObject.CreateInstance<AvatarSpritesRef>();
        lobbyAvatars.collection = new AvatarSpritesRef.Avatar[6];
        // Ids run from 1, not 0: i = 0 gives id 1 and sprite "avatar1", and i = 5 gives id 6 and
        // "avatar6". The Lobby scene gives its AvatarItems the same numbering.
        for (int i = 0; i < 6; i++)
            lobbyAvatars.collection[i] = new AvatarSpritesRef.Avatar { id = i + 1, sprite = new Sprite { name = "avatar" + (i + 1) } };
        return lobbyAvatars;
    }

    [Scene("Lobby")]
    static void LobbyScene()
    {
        GameObject canvas = Obj("Canvas");
        Common(canvas);
        GameObject lobbyObj = Obj("Lobby", canvas);
        // Kept in a local because the header's Logout button further down calls lobby.Logout.
        SFSGameLobby lobby = lobbyObj.AddComponent<SFSGameLobby>();
        lobbyObj.AddComponent<UserProfileSync>();
        lobbyObj.AddComponent<BuildUpdater>();
        AudioSource ambience = Add<AudioSource>("Ambience", lobbyObj);
        ambience.clip = new AudioClip { name = "lobby-ambience" };
        // The loop component is given the same AudioSource that holds the lobby-ambience clip.
        AudioLoop loop = ambience.gameObject.AddComponent<AudioLoop>();
        loop.source = ambience;
        loop.gap = 10f;

        // Panels first: the header's buttons open them.
        Panel editPanel = Add<Panel>("EditProfilePanel", canvas, false);
        // There is one item per entry in LobbyAvatars: item "Avatar3" gets Id 3, matching the
        // asset entry whose sprite is avatar3. The filled array is handed to the header's profile
        // component at the end.
        AvatarItem[] avatars = new AvatarItem[6];
        for (int i = 0; i < avatars.Length; i++)
        {
            avatars[i] = Add<AvatarItem>("Avatar" + (i + 1), editPanel.gameObject);
            avatars[i].Id = i + 1;
            avatars[i].image = avatars[i].gameObject.AddComponent<Image>();
            avatars[i].selectedIndicator = Obj("Selected", avatars[i].gameObject, false);
            avatars[i].spritesCollection = LobbyAvatars();
        }
        // Update gets no click action here. It is given to the profile component as
        // updateProfileButton, just as Change is given as changePassButton.
        Button update = Btn("Update", editPanel.gameObject);
        Btn("Close", editPanel.gameObject, editPanel.Deactivate);

        Panel passPanel = Add<Panel>("ChangePasswordPanel", canvas, false);
        // The three password fields stay in locals until the profile component exists, then become
        // its oldPassField, newPassField1 and newPassField2.
        InputField oldPass = Field("OldPassword", passPanel.gameObject);
        InputField newPass1 = Field("NewPassword", passPanel.gameObject);
        InputField newPass2 = Field("ConfirmPassword", passPanel.gameObject);
        Button change = Btn("Change", passPanel.gameObject);
        Btn("Close", passPanel.gameObject, passPanel.Deactivate);

        MessageBox inbox = Add<MessageBox>("MessageBox", canvas);
        Panel inboxPanel = Add<Panel>("MessagesPanel", inbox.gameObject, false);
        UIList list = Add<UIList>("List", inboxPanel.gameObject);
        // The list uses its own transform as container. Its Item template carries a MessageBoxItem
        // with sender, time and content labels.
        list.container = list.transform;
        list.itemTemplate = Obj("Item", list.gameObject, false);
        MessageBoxItem item = list.itemTemplate.AddComponent<MessageBoxItem>();
        item.sentByText = Label("SentBy", list.itemTemplate);
        item.timeText = Label("Time", list.itemTemplate);
        item.contentText = Label("Content", list.itemTemplate);
        // Empty-state object for the list, holding the fixed text "No messages".
        list.noItemsIndicator = Obj("NoMessages", list.gameObject, false);
        Label("Text", list.noItemsIndicator, "No messages");
        inbox.loader = Obj("Loader", inboxPanel.gameObject, false);
        AudioSource click = Add<AudioSource>("ClickSound", inboxPanel.gameObject);
        click.playOnAwake = true;
        click.gameObject.AddComponent<AudioSFXSource>().audioKey = "generic-click";
        Btn("Close", inboxPanel.gameObject, inboxPanel.Deactivate);
        inbox.messagesList = list;
        inbox.messageBoxPanel = inboxPanel;
        inbox.fetchOnLobbyConnection = inbox.fetchOnPanelOpen = true;

        SupportScript support = Add<SupportScript>("Support", canvas);
        support.supportPanel = Obj("SupportPanel", support.gameObject, false);
        support.emailField = Field("Email", support.supportPanel);
        support.mobileField = Field("Mobile", support.supportPanel);
        support.queryField = Field("Query", support.supportPanel);
        support.error = Label("Error", support.supportPanel);
        Btn("Submit", support.supportPanel, support.OnSupportSubmit);
        Btn("Close", support.supportPanel, support.OnSupportPanelClose);
        support.submitted = Obj("Submitted", support.gameObject, false);
        support.submittedText = Label("Message", support.submitted);
        Btn("Close", support.submitted, support.closeSubmittedPanel);

        UserProfileScreen profile = Add<UserProfileScreen>("Header", canvas);
        profile.usernameTexts = new[] { Label("Welcome", profile.gameObject) };
        profile.balanceTexts = new[] { Label("Balance", profile.gameObject) };
        profile.avatarImages = new[] { Add<Image>("Avatar", profile.gameObject) };
        Btn("Logout", profile.gameObject, lobby.Logout);
        // The header opens each panel by setting its object active, while the edit, password and
        // inbox panels' own Close buttons call Deactivate instead.
        Btn("EditProfile", profile.gameObject, () => editPanel.gameObject.SetActive(true));
        Btn("ChangePassword", profile.gameObject, () => passPanel.gameObject.SetActive(true));
        Btn("Messages", profile.gameObject, () => inboxPanel.gameObject.SetActive(true));
        // Created as a child of the header object but assigned to the inbox component, with a
        // fixed "New message!" label.
        inbox.newMessageIndicator = Obj("NewMessage", profile.gameObject);
        Label("Text", inbox.newMessageIndicator, "New message!");
        Btn("Support", profile.gameObject, support.OnSupportButtonClick);
        // Each toggle is built in one chain: Sound gets an AudioToggle with toggleSFX set, and
        // Music gets a toggelScript_Fenlario with toggleMusic set.
        Add<Toggle>("Sound", profile.gameObject).gameObject.AddComponent<AudioToggle>().toggleSFX = true;
        Add<Toggle>("Music", profile.gameObject).gameObject.AddComponent<toggelScript_Fenlario>().toggleMusic = true;
        // Wires what was built above into the profile component: the password panel with its three
        // fields and Change button, the edit panel with its Update button, and the six avatar
        // items.
        profile.changePassPanel = passPanel;
        profile.oldPassField = oldPass;
        profile.newPassField1 = newPass1;
        profile.newPassField2 = newPass2;
        profile.changePassButton = change;
        profile.editProfilePanel = editPanel;
        profile.updateProfileButton = update;
        profile.avatars = avatars;

        GameObject games = Obj("Games", canvas);
        // CanvasGroup is added before CanvasGroupFade, and the fade is then given to the selection
        // as its gameTitlesCanvasGroup.
        games.AddComponent<CanvasGroup>();
        GameSelection selection = games.AddComponent<GameSelection>();
        selection.gameTitlesCanvasGroup = games.AddComponent<CanvasGroupFade>();
        // One title per game scene, named after that scene and with gameplayScene set to it.
        foreach (string scene in new[] { GameStatics.BlackJackScene, GameStatics.BaccaratScene, GameStatics.BaccaratTimerScene, GameStatics.SlotScene, GameStatics.ShanLobbyScene })
        {
            GameTitle title = Add<GameTitle>(scene, games);
            title.gameObject.AddComponent<Image>();
            title.gameplayScene = scene;
            // The doors slide apart from the title's centre: LeftDoor moves from (0,0,0) to
            // (-400,0,0) and RightDoor to (400,0,0). The loading screen scales from zero to one
            // and is labelled "Loading " plus the scene name.
            title.doorOpenAnim1 = Tween("LeftDoor", title.gameObject, CurveTween.Property.Position, Vector3.zero, new Vector3(-400, 0, 0));
            title.doorOpenAnim2 = Tween("RightDoor", title.gameObject, CurveTween.Property.Position, Vector3.zero, new Vector3(400, 0, 0));
            title.loadingScreenScaleAnim = Tween("LoadingScreen", title.gameObject, CurveTween.Property.Scale, Vector3.zero, Vector3.one);
            Label("Text", title.loadingScreenScaleAnim.gameObject, "Loading " + scene + "...");
        }
    }

    /// <summary>
    /// Adds a CurveTween child and sets only its animated property and its from and to values
    /// before returning it.
    /// </summary>
    static CurveTween Tween(string name, GameObject parent, CurveTween.Property property, Vector3 from, Vector3 to)
    {
        CurveTween tween = Add<CurveTween>(name, parent);
        tween.property = property;
        tween.from = from;
        tween.to = to;
        return tween;
    }
}
