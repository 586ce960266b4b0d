/*
 * Drives the Lobby scene through the Play script harness and checks what the screen, the shared
 * UserStatics values and the recorded GameServer requests show afterwards. Most tests start with
 * EnterLobby, which logs in to the lobby zone, runs the caller's lines, then loads Lobby. Queued
 * replies or failures are therefore in place for the requests the scene sends on its way in.
 * Script lines such as reply, fail, web, push, drop, click, type and wait supply answers and
 * input. Wait moves simulated time forward, so delayed work and tweens can be checked at chosen
 * moments.
 */
using System.Linq;
using Server;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Play;

public class LobbyTests
{
    /// <summary>
    /// Answer to PlayerMessages with two entries. Messages, sentby and createdTimes are parallel
    /// arrays read by index, so the second list item must show system and 11:00, as the inbox test
    /// checks.
    /// </summary>
    const string Messages = "reply PlayerMessages {\"dbResult\":true,\"messages\":[\"Hello\",\"Bonus added\"],\"sentby\":[\"admin\",\"system\"],\"createdTimes\":[\"10:00\",\"11:00\"]}";

    /// <summary>Sets what the lobby login sets, logs in to the lobby zone and loads the Lobby scene.</summary>
    static void EnterLobby(params string[] before)
    {
        // Start resets the harness, and the log is cleared after it so later log checks only see
        // lines from this test.
        Play.Start();
        Debug.lines.Clear();
        // These are the values a lobby login sets, and the scene reads them: PlayerMessages
        // carries userId 7, and the header balance reads 100 until GetUserDetails answers.
        UserStatics.userId.Value = 7;
        UserStatics.username.Value = "alice";
        UserStatics.realMoney.Value = 100;
        UserStatics.avatarId.Value = 2;
        SFS.Login("alice", "", GameStatics.LobbyZone, null, null);
        // The caller's lines run after login but before the scene loads, so a queued reply or
        // failure is ready for the requests the scene sends as it starts.
        Play.Do(before);
        Play.Do("wait 0.1");
        // The short waits let the login, and then the scene's start-up requests, complete before
        // the caller asserts.
        SceneManager.LoadScene("Lobby");
        Play.Do("wait 0.1");
    }

    /// <summary>
    /// Counts the recorded requests for a command; the result is zero when none was sent.
    /// </summary>
    static int Sent(string cmd) => GameServer.Requests.Count(r => r.Cmd == cmd);
    /// <summary>
    /// Returns the parameters of the newest request for a command. Enumerable.Last throws when none
    /// was sent, so a test fails here rather than reading null.
    /// </summary>
    static Sfs2X.Entities.Data.SFSObject Last(string cmd) => GameServer.Requests.Last(r => r.Cmd == cmd).Params;
    static string Toast() => Play.Text("Canvas/Toast/Message");

    [Fact]
    public void EnteringJoinsLobbyZoneAndRoomAndRaisesConnected()
    {
        EnterLobby();
        Assert.Equal("Lobby", Player.activeScene);
        Assert.Equal(GameStatics.LobbyZone, SFS.currentZone);
        Assert.Equal(GameStatics.LobbyRoom, SFS.currentRoom.Name);
        // Exactly one balance request goes out on entry; the failed-details test builds its count
        // of 2 on this.
        Assert.Equal(1, Sent("GetUserDetails"));
        Assert.Equal(7, Last("PlayerMessages").GetInt("userId"));
        // The loading message moves past Fetching details! once the room join succeeds; the next
        // test shows it staying when the join fails.
        Assert.NotEqual("Fetching details!", Play.Text("Canvas/Loading/Overlay/Message"));
    }

    [Fact]
    public void FailedRoomJoinKeepsLoaderAndOffersLogin()
    {
        // The fail line makes the lobby room join fail. The loader keeps its message, and a popup
        // with only Button1 sends the player back to Login.
        EnterLobby("fail join full");
        Assert.Equal("Fetching details!", Play.Text("Canvas/Loading/Overlay/Message"));
        Assert.Equal("Connection to server failed!", Play.Text("Canvas/Popup/Message"));
        Assert.False(Shown("Canvas/Popup/Button2"));
        Play.Do("click Canvas/Popup/Button1", "wait 0.1");
        Assert.Equal("Login", Player.activeScene);
    }

    [Fact]
    public void UserDetailsReplySetsBalanceEverywhere()
    {
        EnterLobby();
        Assert.True(Shown("Canvas/Loading/Overlay"));
        // The balance comes from the real_money field and is shown unrounded: 2500.5 stays 2500.5
        // in both the static and the header text. The same answer also hides the loader.
        Play.Do("reply GetUserDetails {\"real_money\":2500.5}");
        Assert.Equal(2500.5, UserStatics.realMoney.Value);
        Assert.Equal("2500.5", Play.Text("Canvas/Header/Balance"));
        Assert.False(Shown("Canvas/Loading/Overlay"));
    }

    [Fact]
    public void FailedUserDetailsClearsLoaderAndLetsTheNextSyncSend()
    {
        // A failed first GetUserDetails still hides the loader and leaves the header on the preset
        // balance of 100.
        EnterLobby("fail GetUserDetails no user");
        Assert.False(Shown("Canvas/Loading/Overlay"));
        Assert.Equal("100", Play.Text("Canvas/Header/Balance"));
        bool failed = false;
        // A second sync must still go out, giving a count of 2, and must report its own failure
        // through the error callback, so one failure does not block later syncs.
        UserProfileSync.Sync(null, () => failed = true);
        Play.Do("fail GetUserDetails again");
        Assert.True(failed);
        Assert.Equal(2, Sent("GetUserDetails"));
    }

    [Fact]
    public void ProfileShowsNameBalanceAndAvatarAndFollowsChanges()
    {
        Play.Start();
        // Lets the Splash scene hand over to Login before the lobby login helper runs.
        Play.Do("wait 4.1");
        Play.LobbyLogin();
        Assert.Equal("Welcome alice", Play.Text("Canvas/Header/Welcome"));
        Assert.Equal("250.5", Play.Text("Canvas/Header/Balance"));
        Assert.Equal("avatar3", Play.Find("Canvas/Header/Avatar").GetComponent<Image>().sprite.name);
        // The header follows the observable values directly: changing the name or the avatar
        // sprite updates it with no scene reload.
        UserStatics.username.Value = "bob";
        UserStatics.avatarSprite.Value = Host.LobbyAvatars().GetSprite(4);
        Assert.Equal("Welcome bob", Play.Text("Canvas/Header/Welcome"));
        Assert.Equal("avatar4", Play.Find("Canvas/Header/Avatar").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void ChangingAvatarSendsIdAndShowsItOrToastsFailure()
    {
        EnterLobby();
        Play.Do("click Canvas/Header/EditProfile");
        // The edit panel opens with the current avatar id, 2, already marked.
        Assert.True(Shown("Canvas/EditProfilePanel/Avatar2/Selected"));
        Play.Do("click Canvas/EditProfilePanel/Avatar5", "click Canvas/EditProfilePanel/Update");
        Assert.False(Shown("Canvas/EditProfilePanel/Avatar2/Selected"));
        // The chosen id 5 is sent under the avtarId key together with the current user name.
        Assert.Equal(5, Last("EditProfileInfo").GetInt("avtarId"));
        Assert.Equal("alice", Last("EditProfileInfo").GetUtfString("userName"));
        // An empty success reply is enough to store id 5, swap the header sprite and close the
        // panel.
        Play.Do("reply EditProfileInfo {}");
        Assert.Equal(5, UserStatics.avatarId.Value);
        Assert.Equal("avatar5", Play.Find("Canvas/Header/Avatar").GetComponent<Image>().sprite.name);
        Assert.False(Shown("Canvas/EditProfilePanel"));

        // The failure is queued before Update is clicked, so the request sent for avatar 3
        // receives it. The stored id stays 5, and the panel stays open for another try.
        Play.Do("click Canvas/Header/EditProfile", "click Canvas/EditProfilePanel/Avatar3", "fail EditProfileInfo db", "click Canvas/EditProfilePanel/Update", "wait 0.1");
        Assert.Equal("Failed to update.", Toast());
        Assert.Equal(5, UserStatics.avatarId.Value);
        Assert.True(Shown("Canvas/EditProfilePanel"));
    }

    [Fact]
    public void PasswordChecksEachGiveTheirToast()
    {
        EnterLobby();
        Play.Do("click Canvas/Header/ChangePassword");
        // Each row holds the old, new and confirm passwords, then the expected toast. Each row
        // passes every earlier check: the 3-letter old password only fails the old 4-12 length
        // rule, and the 13-letter new one only fails the new-length rule.
        string[][] cases =
        {
            new[] { "abcd", "abcdef", "", "Field can't be empty" },
            new[] { "abc", "abcdef", "abcdef", "Old Password Length should 4-12 characters" },
            new[] { "abcd", "abcdefghijklm", "abcdefghijklm", "New Password Length should 4-12 characters" },
            new[] { "abcd", "abcdef", "abcdeg", "Confirm Password did not match" },
            new[] { "abcd", "abcd", "abcd", "New password can't be same as old one" },
        };
        foreach (string[] c in cases)
        {
            // All three fields are retyped each round, so one case's text never carries into the
            // next.
            Play.Do("type Canvas/ChangePasswordPanel/OldPassword " + c[0], "type Canvas/ChangePasswordPanel/NewPassword " + c[1],
                "type Canvas/ChangePasswordPanel/ConfirmPassword " + c[2], "click Canvas/ChangePasswordPanel/Change");
            Assert.Equal(c[3], Toast());
        }
        // None of the failing checks sends the encryption web call or PasswordUpdate.
        Assert.Empty(GameServer.WebRequests);
        Assert.Equal(0, Sent("PasswordUpdate"));
    }

    [Fact]
    public void PasswordChangeSendsBothEncryptedAndShowsSuccess()
    {
        // Answering GetUserDetails at entry hides the loader first, so the overlay check at the
        // end reflects only the password flow.
        EnterLobby("reply GetUserDetails {\"real_money\":100}");
        // The old and new passwords are encrypted by two separate web calls, old first. Each web
        // answer is queued, and a wait lets it return before the next call; PasswordUpdate then
        // carries both encrypted results.
        Play.Do("click Canvas/Header/ChangePassword", "type Canvas/ChangePasswordPanel/OldPassword abcd",
            "type Canvas/ChangePasswordPanel/NewPassword secret1", "type Canvas/ChangePasswordPanel/ConfirmPassword secret1",
            "click Canvas/ChangePasswordPanel/Change", "web password_encryption {\"status\":1,\"password\":\"ENC-OLD\"}", "wait 0.1", "web password_encryption {\"status\":1,\"password\":\"ENC-NEW\"}", "wait 0.1");
        // The web calls carry the plain passwords in that order, while only the encrypted values
        // reach the game server.
        Assert.Contains("abcd", GameServer.WebRequests[0]);
        Assert.Contains("secret1", GameServer.WebRequests[1]);
        Assert.Equal("ENC-OLD", Last("PasswordUpdate").GetUtfString("oldPassword"));
        Assert.Equal("ENC-NEW", Last("PasswordUpdate").GetUtfString("newPassword"));
        // Success shows a popup, closes the panel and leaves the loader hidden.
        Play.Do("reply PasswordUpdate {}", "wait 0.1");
        Assert.Equal("Password updated successfully", Play.Text("Canvas/Popup/Message"));
        Assert.False(Shown("Canvas/ChangePasswordPanel"));
        Assert.False(Shown("Canvas/Loading/Overlay"));
    }

    [Fact]
    public void PasswordChangeFailureToastsAndKeepsFields()
    {
        EnterLobby("reply GetUserDetails {\"real_money\":100}");
        Play.Do("click Canvas/Header/ChangePassword", "type Canvas/ChangePasswordPanel/OldPassword abcd",
            "type Canvas/ChangePasswordPanel/NewPassword secret1", "type Canvas/ChangePasswordPanel/ConfirmPassword secret1",
            "click Canvas/ChangePasswordPanel/Change", "web password_encryption !500 Internal Server Error", "wait 0.1");
        // A 500 from the encryption call ends the flow. A toast appears, the typed fields are
        // kept, no PasswordUpdate is sent and the loader is hidden.
        Assert.Equal("Failed to update password.", Toast());
        Assert.Equal("abcd", Play.Find("Canvas/ChangePasswordPanel/OldPassword").GetComponent<InputField>().text);
        Assert.Equal(0, Sent("PasswordUpdate"));
        Assert.False(Shown("Canvas/Loading/Overlay"));
    }

    [Fact]
    public void InboxListsMessagesOnConnectionAndOnOpening()
    {
        EnterLobby();
        // The queued answer serves the PlayerMessages request sent on entry and fills the list.
        // Opening the inbox sends a second request, which has no answer yet, so its loader stays
        // visible.
        Play.Do(Messages, "click Canvas/Header/Messages");
        Assert.Equal(2, Sent("PlayerMessages"));
        Assert.True(Shown("Canvas/MessageBox/MessagesPanel/Loader"));
        GameObject[] items = Play.Find("Canvas/MessageBox/MessagesPanel/List").GetComponent<UIList>().items.ToArray();
        // Items keep the order the server gave.
        Assert.Equal(new[] { "Hello", "Bonus added" }, items.Select(i => i.GetComponent<MessageBoxItem>().content));
        Assert.Equal("system", items[1].transform.Find("SentBy").GetComponent<Text>().text);
        Assert.Equal("11:00", items[1].transform.Find("Time").GetComponent<Text>().text);
        Assert.False(Shown("Canvas/MessageBox/MessagesPanel/List/NoMessages"));
    }

    [Fact]
    public void EmptyInboxShowsIndicatorAndPushShowsNewMessage()
    {
        EnterLobby();
        // A failed answer comes first, on entry, then an empty one for the opening request. The
        // empty list shows its indicator and hides the loader.
        Play.Do("reply PlayerMessages {\"dbResult\":false}", "click Canvas/Header/Messages",
            "reply PlayerMessages {\"dbResult\":true,\"messages\":[],\"sentby\":[],\"createdTimes\":[]}");
        Assert.True(Shown("Canvas/MessageBox/MessagesPanel/List/NoMessages"));
        Assert.False(Shown("Canvas/MessageBox/MessagesPanel/Loader"));
        Assert.False(Shown("Canvas/Header/NewMessage"));
        // A pushed SendMessage lights the header's new-message badge, and opening the inbox again
        // clears it.
        Play.Do("push SendMessage {}");
        Assert.True(Shown("Canvas/Header/NewMessage"));
        Play.Do("click Canvas/MessageBox/MessagesPanel/Close", "click Canvas/Header/Messages");
        Assert.False(Shown("Canvas/Header/NewMessage"));
    }

    [Fact]
    public void NewInboxAnswerReplacesTheListAndAFailedOneKeepsIt()
    {
        EnterLobby();
        // The second answer has one message and must replace the two from the first answer, not
        // add to them.
        Play.Do(Messages, "click Canvas/Header/Messages",
            "reply PlayerMessages {\"dbResult\":true,\"messages\":[\"Only\"],\"sentby\":[\"admin\"],\"createdTimes\":[\"12:00\"]}");
        UIList list = Play.Find("Canvas/MessageBox/MessagesPanel/List").GetComponent<UIList>();
        Assert.Single(list.items);
        // Counting active children named Item checks the screen as well as the list, so items from
        // the earlier answer may not stay visible beside the new one.
        Assert.Single(Play.Find("Canvas/MessageBox/MessagesPanel/List").transform.Cast<Transform>(), t => t.gameObject.activeSelf && t.name.StartsWith("Item"));
        // A failed answer to a later request keeps the last list and does not switch on the empty
        // indicator.
        Play.Do("click Canvas/MessageBox/MessagesPanel/Close", "click Canvas/Header/Messages", "reply PlayerMessages {\"dbResult\":false}");
        Assert.Equal("Only", list.items[0].GetComponent<MessageBoxItem>().content);
        Assert.False(list.noItemsIndicator.activeSelf);
    }

    [Fact]
    public void SupportChecksShowErrorsClearedAfterTwoSeconds()
    {
        EnterLobby();
        const string P = "Canvas/Support/SupportPanel/";
        // Submitting an empty form shows the first check's error. The error clears itself after
        // two seconds, so wait 2.1 finds it empty.
        Play.Do("click Canvas/Header/Support", "click " + P + "Submit");
        Assert.Equal("Enter email Id!", Play.Text(P + "Error"));
        Play.Do("wait 2.1");
        Assert.Equal("", Play.Text(P + "Error"));
        (string field, string value, string error)[] steps =
        {
            ("Email", "bob@mail", "Enter valid email Id!"), ("Email", "bob@mail.com", "Enter mobile number!"),
            ("Mobile", "12345", "Mobile number should be of 10 number!"), ("Mobile", "9876543210", "Enter query!"),
        };
        // Each step fills in the field behind the last error and shows the next one. The short
        // email form is refused as invalid and the full one passes; 5 digits fail the 10-digit
        // mobile rule; and a form with no query asks for one.
        foreach (var s in steps)
        {
            Play.Do("type " + P + s.field + " " + s.value, "click " + P + "Submit");
            Assert.Equal(s.error, Play.Text(P + "Error"));
        }
        // None of the failed checks posts the form.
        Assert.Empty(GameServer.WebRequests);
    }

    [Fact]
    public void SupportQueryPostsFieldsAndShowsTheServersMessage()
    {
        EnterLobby();
        const string P = "Canvas/Support/SupportPanel/";
        // The first web answer has status 0, so its msg shows as the panel error and the submitted
        // view stays hidden.
        Play.Do("click Canvas/Header/Support", "type " + P + "Email bob@mail.com", "type " + P + "Mobile 9876543210", "type " + P + "Query Lost chips",
            "web support {\"status\":\"0\",\"msg\":\"Try later\"}", "click " + P + "Submit", "wait 0.1");
        Assert.Equal("Try later", Play.Text(P + "Error"));
        Assert.False(Shown("Canvas/Support/Submitted"));
        Play.Do("web support {\"status\":\"1\",\"msg\":\"We will call you\"}", "click " + P + "Submit", "wait 0.1");
        // The form is posted URL-encoded, with @ as %40 and the space as %20, plus deviceType
        // android.
        Assert.Contains("emailID=bob%40mail.com&phoneNumber=9876543210&deviceType=android&supportMessage=Lost%20chips", GameServer.WebRequests.Last());
        Assert.Equal("We will call you", Play.Text("Canvas/Support/Submitted/Message"));
        Assert.False(Shown("Canvas/Support/SupportPanel"));
        // Success also plays the query sound effect.
        Assert.Contains("query", AudioPlayer.Audios["query"].played);
    }

    [Fact]
    public void PickingAGameFadesRunsTweensAndLoadsItsScene()
    {
        EnterLobby();
        // Only the first pick counts: the BlackJack click during the transition shows no loading
        // screen, and that scene never loads.
        Play.Do("click Canvas/Games/ShanLobby", "click Canvas/Games/BlackJack", "wait 0.2");
        // At 0.2 s the game grid has faded out, while the chosen card's loading screen is still
        // scaling up and its left door has moved left.
        Assert.Equal(0f, Play.Find("Canvas/Games").GetComponent<CanvasGroup>().alpha, 2);
        Assert.True(Shown("Canvas/Games/ShanLobby/LoadingScreen"));
        Assert.False(Shown("Canvas/Games/BlackJack/LoadingScreen"));
        Assert.InRange(Play.Find("Canvas/Games/ShanLobby/LoadingScreen").transform.localScale.x, 0.1f, 0.9f);
        Assert.True(Play.Find("Canvas/Games/ShanLobby/LeftDoor").transform.localPosition.x < 0f);
        // By 0.6 s the loading screen reaches full scale, but the scene is not loaded yet. It
        // loads only after a further delay, and is seen by 3.7 s.
        Play.Do("wait 0.4");
        Assert.Equal(Vector3.one, Play.Find("Canvas/Games/ShanLobby/LoadingScreen").transform.localScale);
        Assert.DoesNotContain(Debug.lines, l => l.Contains("'ShanLobby'") || l.Contains("] ShanLobby"));
        Play.Do("wait 3.1");
        Assert.Contains(Debug.lines, l => l.Contains("'ShanLobby'") || l.Contains("] ShanLobby"));
        Assert.DoesNotContain(Debug.lines, l => l.Contains("BlackJack'") || l.Contains("] BlackJack"));
    }

    [Fact]
    public void LogoutAsksFirstThenLogsOutAndLoadsLogin()
    {
        EnterLobby();
        // Logout asks first, and Button2 cancels without sending anything.
        Play.Do("click Canvas/Header/Logout");
        Assert.Equal("Are you sure?", Play.Text("Canvas/Popup/Title"));
        Play.Do("click Canvas/Popup/Button2");
        Assert.False(Shown("Canvas/Popup"));
        Assert.Equal(0, Sent("Logout"));
        // Button1 sends Logout with the user name. After the reply the client is logged out and
        // back on Login.
        Play.Do("click Canvas/Header/Logout", "click Canvas/Popup/Button1", "reply Logout {}", "wait 0.1");
        Assert.Equal("alice", Last("Logout").GetUtfString("userName"));
        Assert.False(SFS.loggedIn);
        Assert.Equal("Login", Player.activeScene);
    }

    [Fact]
    public void LostConnectionReconnectsAfterFiveSeconds()
    {
        EnterLobby();
        // The drop line cuts the connection, and the overlay shows Reconnecting... at once.
        Play.Do("drop");
        Assert.Equal("Reconnecting...", Play.Text("Canvas/Loading/Overlay/Message"));
        // Reconnection waits: the client is still disconnected at 4.8 s, and by 5.1 s it is back
        // in the lobby zone and room with the overlay gone.
        Play.Do("wait 4.8");
        Assert.False(SFS.connected);
        Play.Do("wait 0.3");
        Assert.Equal(GameStatics.LobbyRoom, SFS.currentRoom.Name);
        Assert.Equal(GameStatics.LobbyZone, SFS.currentZone);
        Assert.False(Shown("Canvas/Loading/Overlay"));
    }

    [Fact]
    public void SoundTogglesFollowAndSwitchAudioPlayer()
    {
        EnterLobby();
        Assert.True(Play.Find("Canvas/Header/Sound").GetComponent<Toggle>().isOn);
        // Clicking the toggles switches effects and music off in AudioPlayer, and turning music
        // off mutes its source.
        Play.Do("click Canvas/Header/Sound", "click Canvas/Header/Music");
        Assert.False(AudioPlayer.instance.effectsOn);
        Assert.False(AudioPlayer.instance.musicOn);
        Assert.True(AudioPlayer.instance.musicSource.mute);
        // Music is switched on in code, then the scene is reloaded. The toggles take AudioPlayer's
        // state when the scene starts, so Sound shows off and Music shows on.
        AudioPlayer.SetMusic(true);
        SceneManager.LoadScene("Lobby");
        Play.Do("wait 0.1");
        Assert.False(Play.Find("Canvas/Header/Sound").GetComponent<Toggle>().isOn);
        Assert.True(Play.Find("Canvas/Header/Music").GetComponent<Toggle>().isOn);
    }

    [Fact]
    public void KeyedSourcePlaysUnlessEffectsOffAndLoopRepeats()
    {
        EnterLobby();
        Play.Do("click Canvas/Header/Messages");
        // Opening the inbox plays the generic click on this keyed source while effects are on.
        AudioSource click = Play.Find("Canvas/MessageBox/MessagesPanel/ClickSound").GetComponent<AudioSource>();
        Assert.Equal(new[] { "generic-click" }, click.played);
        Assert.False(click.mute);
        // With effects off, the same source is muted when the inbox opens again.
        Play.Do("click Canvas/MessageBox/MessagesPanel/Close", "click Canvas/Header/Sound", "click Canvas/Header/Messages");
        Assert.True(click.mute);
        AudioSource ambience = Play.Find("Canvas/Lobby/Ambience").GetComponent<AudioSource>();
        // The ambience source loops, so within 10 s it has played its clip twice.
        Play.Do("wait 10");
        Assert.Equal(new[] { "lobby-ambience", "lobby-ambience" }, ambience.played);
    }

    [Fact]
    public void EffectsOffPlaysNoEffect()
    {
        EnterLobby();
        // Turning effects off blocks PlaySFX with or without a volume argument; turning them back
        // on lets the next call play.
        AudioPlayer.SetFx(false);
        AudioPlayer.PlaySFX("query");
        AudioPlayer.PlaySFX("win", 1f);
        Assert.Empty(AudioPlayer.Audios["query"].played);
        Assert.Empty(AudioPlayer.Audios["win"].played);
        AudioPlayer.SetFx(true);
        AudioPlayer.PlaySFX("win", 1f);
        Assert.Equal(new[] { "win" }, AudioPlayer.Audios["win"].played);
    }

    [Fact]
    public void AvatarSpritesByIdUnknownIsTransparentAndShanSeatAvatar()
    {
        EnterLobby();
        Play.Do("click Canvas/Header/EditProfile");
        Assert.Equal("avatar3", Play.Find("Canvas/EditProfilePanel/Avatar3").GetComponent<Image>().sprite.name);
        // An unknown id, 99, yields the shared transparent sprite on a 1-pixel-wide texture
        // instead of null.
        Sprite unknown = Host.LobbyAvatars().GetSprite(99);
        Assert.Same(AvatarSpritesRef.transparentSprite, unknown);
        Assert.Equal(1, unknown.texture.width);
        // A seat SpriteManager filled with the lobby avatars takes its id as a string, and
        // resolves "1" to avatar2.
        SpriteManager seats = Host.Add<SpriteManager>("SpriteManager");
        seats.avatars.AddRange(Host.LobbyAvatars().collection.Select(a => a.sprite));
        Assert.Equal("avatar2", SpriteManager.GetAvatarSprite("1").name);
    }
}
