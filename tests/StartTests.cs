/*
 * Checks startup: how long the splash lasts per game, the web version check that may show an
 * update popup, and the no-internet popup and its retry. HelperRuleTests checks that the loading
 * overlay counts keys, and that delayed callbacks run once, ordered by time and then by scheduling
 * order.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    /// <summary>
    /// Substring of the version-check URL. "web" commands answer the request containing it, and
    /// WebRequests is searched for it.
    /// </summary>
    const string Version = "get_version_blackjack";

    [Fact]
    public void SplashLoadsLoginAfterFourSeconds()
    {
        Play.Start();
        Play.Do("wait 3.5");
        Assert.Equal("Splash", Player.activeScene);
        Play.Do("wait 0.6");
        Assert.Equal("Login", Player.activeScene);
        Assert.NotNull(Play.Find("Canvas/LoginCanvas/Username"));
    }

    [Fact]
    public void BlackjackSplashLoadsLoginAfterHalfASecond()
    {
        Play.Start("blackjack");
        Play.Do("wait 0.6");
        Assert.Equal("Login", Player.activeScene);
    }

    [Fact]
    public void NewerVersionShowsUpdatePopupAndDownloadOpensItsLink()
    {
        Play.Start();
        // 9.5 is newer than the running version, so the popup appears and the loading overlay is
        // taken down.
        Play.Do("web " + Version + " {\"status\":1,\"app_version\":\"9.5\",\"app_link\":\"http://127.0.0.1/app.apk\"}", "wait 2.1");
        Assert.Contains(Server.GameServer.WebRequests, r => r.Contains(Version) && r.Contains("device_type=android"));
        Assert.NotNull(Play.Find("Canvas/UpdateRequiredPopup"));
        Assert.False(Play.Find("Canvas/Loading/Overlay") != null);
        Play.Do("click Canvas/UpdateRequiredPopup/Download");
        Assert.Equal("http://127.0.0.1/app.apk", Application.openedUrls.Last());
        Play.Do("click Canvas/UpdateRequiredPopup/Quit");
        Assert.True(Player.quit);
    }

    [Fact]
    public void OlderVersionShowsNoPopup()
    {
        Play.Start();
        Play.Do("web " + Version + " {\"status\":1,\"app_version\":\"0.5\",\"app_link\":\"\"}", "wait 2.1");
        Assert.Null(Play.Find("Canvas/UpdateRequiredPopup"));
    }

    [Fact]
    public void VersionsCompareByPartsAndTwoDotsNeedNoFloat()
    {
        // Compared part by part, 10 > 9, whereas as floats 1.10 < 1.9; and 1.2.3 cannot be read as
        // a float at all. The version is put back to "1.0" after each start.
        foreach (var (current, latest) in new[] { ("1.9", "1.10"), ("1.2.3", "1.2.4") })
        {
            Application.version = current;
            Play.Start();
            Play.Do("web " + Version + " {\"status\":1,\"app_version\":\"" + latest + "\",\"app_link\":\"x\"}", "wait 2.1");
            Application.version = "1.0";
            Assert.NotNull(Play.Find("Canvas/UpdateRequiredPopup"));
            Assert.Null(Play.Find("Canvas/Loading/Overlay"));
        }
    }

    [Fact]
    public void HttpErrorShowsNoInternetAndRetryAsksAgain()
    {
        Play.Start();
        Object.Destroy(Play.Find("Canvas/SplashLoader"));
        // A "!" answer makes the request fail with that HTTP status.
        Play.Do("web " + Version + " !500 Internal Server Error", "wait 2.1");
        Assert.NotNull(Play.Find("Canvas/NoInternetPopup"));
        Play.Do("web " + Version + " {\"status\":1,\"app_version\":\"9.5\",\"app_link\":\"x\"}", "click Canvas/NoInternetPopup/Retry");
        Assert.Equal("Checking for updates", Play.Text("Canvas/Loader/Status"));
        // After Retry, a request to an address containing "google" is made before the update popup
        // shows.
        Play.Do("wait 2.3");
        Assert.Contains(Server.GameServer.WebRequests, r => r.Contains("google"));
        Assert.NotNull(Play.Find("Canvas/UpdateRequiredPopup"));
    }
}

public class HelperRuleTests
{
    [Fact]
    public void LoadingIndicatorShowsWhileAnyKeyIsHeld()
    {
        Play.Start();
        LoadingIndicator loading = LoadingIndicator.StaticInstance;
        // Removing the startup's "update" key and a key never added leaves the overlay hidden
        // without throwing.
        loading.RemoveProccess("update");
        loading.RemoveProccess("never-added");
        Assert.False(loading.overlay.activeSelf);
        loading.AddProccess("a", "Connecting...");
        // Adding a key already held only replaces its message, so one RemoveProccess("a") clears
        // it. While "b" with HIDDEN is held the text is empty, and removing it shows "a"'s latest
        // message.
        loading.AddProccess("a", "Again");
        loading.AddProccess("b", LoadingIndicator.LoadingMessage.HIDDEN);
        Assert.Equal("", loading.messageText.text);
        loading.RemoveProccess("b");
        Assert.Equal("Again", loading.messageText.text);
        loading.RemoveProccess("a");
        Assert.False(loading.overlay.activeSelf);
    }

    [Fact]
    public void DelayedRunsEachCallbackOnceInTimeOrder()
    {
        Play.Start();
        string order = "";
        // Both forms schedule a callback. "a" (0.2 s) runs first, and "b" and "c", both at 0.5 s,
        // run in the order they were scheduled.
        Delayed.Function(() => order += "b", 0.5f);
        new Delayed.Action(() => order += "a", 0.2f);
        Delayed.Function(() => order += "c", 0.5f);
        Play.Do("wait 0.3");
        Assert.Equal("a", order);
        Play.Do("wait 1");
        Assert.Equal("abc", order);
    }
}
