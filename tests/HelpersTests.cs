/*
 * Builds one helper component at a time on a bare "Helpers" object at the Login scene and checks
 * what it does. Covered are ad calls through the MobileAds log, the chip shop rows, the build
 * updater's version check, download and install, and the asset bundle fetch. So are the editor
 * copy, paste and rename helpers, frame rate and resolution, and several motion scripts. Scene()
 * restarts the game and clears the debug lines, the ad log and the ad failure count, so each test
 * sees only its own entries. The updater is driven by "resume" steps with scripted "web" replies,
 * where a reply starting with "!" fails.
 */
using System.Linq;
using GoogleMobileAds.Api;
using Server;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HelpersTests
{
    /// <summary>The game at its Login scene, with a "Helpers" object to build on.</summary>
    static GameObject Scene()
    {
        Play.Start("blackjack");
        Play.Do("wait 0.6");
        // These logs are static, so entries from earlier tests are cleared here.
        Debug.lines.Clear();
        MobileAds.log.Clear();
        MobileAds.failNextLoads = 0;
        return Host.Obj("Helpers");
    }

    /// <summary>
    /// True while a Canvas/Popup object exists; Find gives null otherwise.
    /// </summary>
    static bool PopupShown => Play.Find("Canvas/Popup") != null;

    [Fact]
    public void AdsLoadAndShowInterstitialThenShowHideAndDestroyBanner()
    {
        GameObject scene = Scene();
        // The interstitial loads as soon as AdMob starts, before any show call.
        Host.Add<AdMob>("AdMob", scene);
        Play.Do("wait 0.1");
        AdMob.instance.ShowInteristial(); // as the BlackJack table does after a win
        AdMob.instance.ShowBanner();
        Play.Do("wait 0.1");
        AdMob.instance.HideBanner();
        AdMob.instance.DestroyBanner();
        // The whole log must match in order, so any extra, missing or reordered ad call fails.
        Assert.Equal(new[] { "interstitial loaded", "interstitial shown", "banner loaded", "banner shown",
            "banner hidden", "banner hidden", "banner destroyed", "interstitial destroyed" }, MobileAds.log);
    }

    [Fact]
    public void FailedAdLoadsAreRequestedAgain()
    {
        GameObject scene = Scene();
        // The first interstitial load fails; the show call that follows only loads again, and the
        // next show displays the ad.
        MobileAds.failNextLoads = 1;
        Host.Add<AdMob>("AdMob", scene);
        Play.Do("wait 0.1");
        AdMob.instance.ShowInteristial(); // not loaded: only loads again
        Play.Do("wait 0.1");
        AdMob.instance.ShowInteristial();
        // Two failing banner loads are each retried, and the third, successful load is shown.
        MobileAds.failNextLoads = 2;
        AdMob.instance.ShowBanner();
        Play.Do("wait 0.2");
        // Each new ad destroys the one it replaces.
        Assert.Equal(new[] { "interstitial failed to load", "interstitial destroyed", "interstitial loaded", "interstitial shown",
            "banner failed to load", "banner destroyed", "banner failed to load", "banner destroyed", "banner loaded", "banner shown" }, MobileAds.log);
    }

    [Fact]
    public void ShopShowsTheItemsOfTheGetItemsReply()
    {
        GameObject scene = Scene();
        InAppPurchaseUnity shop = Host.Add<InAppPurchaseUnity>("Shop", scene);
        shop.shopPanel = Host.Obj("ShopPanel", scene, false);
        shop.content = Host.Obj("Content", shop.shopPanel).transform;
        // Rows are clones of the template named Item0, Item1 and so on, each reading the name, two
        // spaces and the price.
        shop.itemTemplate = Host.Label("Template", shop.content.gameObject);
        shop.itemTemplate.gameObject.SetActive(false);
        InAppPurchaseUnity.instance.AddProductToUI(SFSObject.NewFromJsonData("{\"name\":[\"100 chips\",\"500 chips\"],\"price\":[\"0.99\",\"3.99\"]}"));
        Assert.Equal("100 chips  0.99", Play.Text("Helpers/ShopPanel/Content/Item0"));
        Assert.Equal("500 chips  3.99", Play.Text("Helpers/ShopPanel/Content/Item1"));
        // A second list replaces the first: Item0 now holds the new item, and the old Item1 is
        // gone after the wait.
        InAppPurchaseUnity.instance.AddProductToUI(SFSObject.NewFromJsonData("{\"name\":[\"1000 chips\"],\"price\":[\"6.99\"]}"));
        Play.Do("wait 0.1"); // the old rows go at the frame's end
        Assert.Equal("1000 chips  6.99", Play.Text("Helpers/ShopPanel/Content/Item0"));
        Assert.Null(Play.Find("Helpers/ShopPanel/Content/Item1"));
    }

    [Fact]
    public void ResumeOffersTheNewerBuildDownloadsAndInstallsIt()
    {
        GameObject scene = Scene();
        Application.version = "1.0";
        Host.Add<BuildUpdater>("BuildUpdater", scene);
        // Resume asks the server for the latest version. 1.5 is above the app's 1.0, so the Update
        // Available popup opens without a loading overlay.
        Play.Do("resume", "web get_version_blackjack {\"status\":1,\"app_version\":\"1.5\"}");
        Assert.Contains(GameServer.WebRequests, r => r.Contains("get_version_blackjack") && r.Contains("device_type=android"));
        Assert.Equal("Update Available", Play.Text("Canvas/Popup/Title"));
        Assert.Null(Play.Find("Canvas/Loading/Overlay"));
        // Button1 downloads the APK from the database address and shows the download status on the
        // loading overlay.
        Play.Do("click Canvas/Popup/Button1", "wait 1.1");
        Assert.Contains("http://" + SFS.databaseAddress + "/downloads/Tripplechance.apk", GameServer.WebRequests);
        Assert.Equal("Downloading File. Status: STATUS_RUNNING", Play.Text("Canvas/Loading/Overlay/Message"));
        // Once the file arrives it is opened as Casino.apk and the overlay closes. The next resume
        // offers Install, which opens the same file.
        Play.Do("web Tripplechance.apk APK", "wait 1");
        Assert.Equal("Casino.apk", AndroidDownloadManager.opened.Last());
        Assert.Null(Play.Find("Canvas/Loading/Overlay"));
        AndroidDownloadManager.opened.Clear();
        Play.Do("resume");
        Assert.Equal("Install", Play.Text("Canvas/Popup/Button1/Text"));
        Play.Do("click Canvas/Popup/Button1");
        Assert.Equal(new[] { "Casino.apk" }, AndroidDownloadManager.opened);
        Assert.False(Play.Logged("exception"));
    }

    [Fact]
    public void FailedDownloadEndsTheWaitAndIsOfferedAgain()
    {
        GameObject scene = Scene();
        Application.version = "1.0";
        Host.Add<BuildUpdater>("BuildUpdater", scene);
        Play.Do("resume", "web get_version_blackjack {\"status\":1,\"app_version\":\"1.5\"}", "click Canvas/Popup/Button1", "wait 1.1");
        // A 404 closes the overlay and shows "Download failed.", and the next resume offers
        // Download again rather than Install.
        Play.Do("web Tripplechance.apk !404 Not Found", "wait 1");
        Assert.Null(Play.Find("Canvas/Loading/Overlay"));
        Assert.Equal("Download failed.", Play.Text("Canvas/Toast/Message"));
        Play.Do("resume");
        Assert.Equal("Download", Play.Text("Canvas/Popup/Button1/Text"));
    }

    [Fact]
    public void VersionCompareIsNumericWhenBothParseElseAnyDifference()
    {
        GameObject scene = Scene();
        Application.version = "1.0";
        BuildUpdater updater = Host.Add<BuildUpdater>("BuildUpdater", scene);
        // Each case sets latestVersion directly against app version 1.0: 1.1 opens the popup, 1.0
        // and 0.9 do not, and 1.0.1 and 1.0.0 both do.
        foreach (var (latest, outdated) in new[] { ("1.1", true), ("1.0", false), ("0.9", false), ("1.0.1", true), ("1.0.0", true) })
        {
            // Dismissing first makes PopupShown reflect only this case's resume.
            Popup.Dismiss();
            updater.latestVersion = latest;
            Play.Do("resume");
            Assert.True(PopupShown == outdated, latest);
        }
        Application.version = "1.9";
        Popup.Dismiss();
        // 1.10 against 1.9 opens the popup, so the parts compare as whole numbers, not as one
        // decimal. The version is set back to 1.0 before the check.
        updater.latestVersion = "1.10";
        Play.Do("resume");
        Application.version = "1.0";
        Assert.True(PopupShown);
        // A failed request leaves no version, so the next resume asks again.
        Popup.Dismiss();
        updater.latestVersion = "";
        Play.Do("resume", "web get_version_blackjack !500", "web get_version_blackjack !500");
        Assert.False(PopupShown);
        Assert.Null(Play.Find("Canvas/Loading/Overlay"));
        Play.Do("resume");
        Assert.Equal(4, GameServer.WebRequests.Count(r => r.Contains("get_version_blackjack")));
    }

    [Fact]
    public void AssetBundleIsFetchedFromTheGameServerAndItsScenePathRead()
    {
        GameObject scene = Scene();
        // The bundle reply is scripted before the component is added, since the component fetches
        // on start. The scene path Assets/Scenes/BlackJack.unity gives the scene name BlackJack.
        Play.Do("web blackjackgamescene Assets/Scenes/BlackJack.unity");
        DownloadingAssetBundle bundle = Host.Add<DownloadingAssetBundle>("Bundle", scene);
        Play.Do("wait 0.1");
        Assert.Equal("http://" + SFS.databaseAddress + "/BaccartBundle/Android/2/blackjackgamescene", GameServer.WebRequests.Last());
        Assert.True(bundle.isSceneDownloaded);
        Assert.Equal("BlackJack", bundle.blackjackScene);
        // A bundle whose scene is Baccart is refused: isSceneDownloaded stays false and "Version
        // Not Matched" is logged.
        Play.Do("web blackjackgamescene Assets/Scenes/Baccart.unity");
        DownloadingAssetBundle other = Host.Add<DownloadingAssetBundle>("Other", scene);
        Play.Do("wait 0.1");
        Assert.False(other.isSceneDownloaded);
        Assert.True(Play.Logged("Version Not Matched"));
    }

    [Fact]
    public void EditorHelpersCopyPasteValuesAndRenameChildren()
    {
        GameObject scene = Scene();
        Text source = Host.Label("Source", scene, "hello");
        source.fontSize = 30;
        Text target = Host.Label("Target", scene);
        CopyComponent copy = Host.Add<CopyComponent>("Copy", scene);
        copy.refComponent = source;
        copy.targetComponent = target;
        // Copy moves the source's text and font size onto the target, which keeps its own name.
        copy.Copy();
        Assert.Equal(("hello", 30, "Target"), (target.text, target.fontSize, target.name));

        source.text = "again";
        Text second = Host.Label("Second", scene);
        Image image = Host.Add<Image>("Image", scene);
        PasteComponent paste = Host.Add<PasteComponent>("Paste", scene);
        paste.refComponent = source;
        paste.targetComponents = new Component[] { target, image, second };
        // Paste writes to each Text target and leaves the Image unchanged, its sprite still null.
        paste.Paste();
        Assert.Equal(("again", "again"), (target.text, second.text));
        Assert.Null(image.sprite);

        ChildrenRename rename = Host.Add<ChildrenRename>("Coins", scene);
        Host.Obj("Coin", rename.gameObject);
        Host.Obj("Coin", rename.gameObject);
        rename.format = "{0}_{1}";
        // With format "{0}_{1}", each child gets its name and index, so the two Coins become
        // Coin_0 and Coin_1 in child order.
        rename.Rename();
        Assert.NotNull(Play.Find("Helpers/Coins/Coin_0"));
        Assert.NotNull(Play.Find("Helpers/Coins/Coin_1"));
    }

    [Fact]
    public void ResHackSetsSixtyFpsAndLowersResolutionWhenSlower()
    {
        GameObject scene = Scene();
        Screen.SetResolution(1280, 720, true);
        Host.Add<ResHack>("ResHack", scene);
        Play.Do("wait 2");
        Assert.Equal(60, Application.targetFrameRate);
        // The host runs 30 frames a second: half of 60, clamped to the 75 % floor.
        Assert.Equal((960, 540), (Screen.width, Screen.height));
        // Puts the resolution back for later tests.
        Screen.SetResolution(1280, 720, true);
    }

    [Fact]
    public void FlareHolderTurnsByTimeAboutThreeAxes()
    {
        GameObject scene = Scene();
        float start = Time.time;
        RotateFlareHolder flare = Host.Add<RotateFlareHolder>("Flare", scene);
        // Angles fall at 30, 60 and 12 degrees per second and wrap below 360, so after t = 1 s, x
        // ≈ 330, y ≈ 300 and z ≈ 348. t is measured from Time.time rather than taken as exactly 1.
        Play.Do("wait 1");
        float t = Time.time - start;
        Vector3 e = flare.transform.localEulerAngles;
        Assert.Equal(360 - 30 * t, e.x, 2);
        Assert.Equal(360 - 60 * t, e.y, 2);
        Assert.Equal(360 - 12 * t, e.z, 2);
    }

    [Fact]
    public void AnimScalesToTargetAndBackInALoop()
    {
        GameObject scene = Scene();
        anim a = Host.Add<anim>("Anim", scene, false);
        a.fromAnim = Vector3.zero;
        a.toAnim = Vector3.one;
        a.time = 1;
        a.loop = true;
        a.gameObject.SetActive(true);
        // Scaling runs from 0 to 1 over time 1 and then back: about half at 0.5 s, near 1 at 1 s,
        // near 0 at 2 s and near 1 again at 3 s. The ranges allow for frame timing.
        Play.Do("wait 0.5");
        Assert.InRange(a.transform.localScale.x, 0.3f, 0.7f);
        Play.Do("wait 0.5");
        Assert.InRange(a.transform.localScale.x, 0.8f, 1f);
        Play.Do("wait 1");
        Assert.InRange(a.transform.localScale.x, 0f, 0.2f);
        Play.Do("wait 1");
        Assert.InRange(a.transform.localScale.x, 0.8f, 1f);
    }

    [Fact]
    public void BubbleStartsAtHolderAndHolderSwingsAroundStartPosition()
    {
        GameObject scene = Scene();
        GameObject bubble = Host.Obj("Bubble", scene);
        floatingBubble holder = Host.Add<floatingBubble>("Float", scene, false);
        holder.bubble = bubble;
        holder.startPosition = new Vector3(10, 20, 0);
        holder.transform.localPosition = new Vector3(1, 2, 0);
        holder.gameObject.SetActive(true);
        Play.Do("wait 0.5");
        // At start the bubble takes the holder's local position (1, 2, 0). The holder then swings
        // on x and y by 5 × sin(Time.fixedTime) around startPosition (10, 20, 0).
        Assert.Equal(new Vector3(1, 2, 0), bubble.transform.localPosition);
        float swing = Mathf.Sin(Time.fixedTime) * 5;
        Assert.Equal(new Vector3(10 + swing, 20 + swing, 0), holder.transform.localPosition);
    }

    [Fact]
    public void MoveLineLaysASegmentFromPointAToPointB()
    {
        GameObject scene = Scene();
        line l = Host.Add<line>("Line", scene);
        l.parent = Host.Obj("Lines", scene);
        l.imageRectTransform = (RectTransform)Host.Obj("Segment", scene).transform;
        // From (1, 1) to (4, 5) is 3 across and 4 up. The clone sits at point A with pivot (0,
        // 0.5), so it grows from A, turned atan2(4, 3) ≈ 53.13°.
        l.moveLine(new Vector3(1, 1, 0), new Vector3(4, 5, 0));
        RectTransform segment = (RectTransform)Play.Find("Helpers/Lines/Segment(Clone)").transform;
        Assert.Equal(new Vector2(250, 100), segment.sizeDelta);
        Assert.Equal(new Vector2(0, 0.5f), segment.pivot);
        Assert.Equal(new Vector3(1, 1, 0), segment.position);
        Assert.Equal(53.13f, segment.rotation.eulerAngles.z, 2);
    }

    [Fact]
    public void GlowLineStepsThroughTheWaypointsInTurn()
    {
        GameObject scene = Scene();
        Transform first = Host.Obj("W0", scene).transform, second = Host.Obj("W1", scene).transform;
        first.position = new Vector3(2, 0, 0);
        second.position = new Vector3(2, 2, 0);
        waypoints12 glow = Host.Add<waypoints12>("Glow", scene);
        glow.gameObject.AddComponent<Rigidbody2D>();
        glow.waypoints = new[] { first, second };
        string path = "";
        // Each glowLine call moves one unit toward the current waypoint and spends one call on a
        // reached waypoint before heading for the next. W0 at (2,0,0) is reached, then W1 at
        // (2,2,0), and then the path turns back toward W0.
        for (int i = 0; i < 7; i++)
        {
            glow.glowLine();
            path += glow.transform.position.ToString();
        }
        Assert.Equal("(1, 0, 0)(2, 0, 0)(2, 0, 0)(2, 1, 0)(2, 2, 0)(2, 2, 0)(2, 1, 0)", path);
    }

    [Fact]
    public void FruitTurnsOrScalesToTargetAndEndsBackAtStart()
    {
        GameObject scene = Scene();
        Fruit_anim_Script scale = Host.Add<Fruit_anim_Script>("Fruit", scene, false);
        scale.target = Host.Obj("Apple", scene);
        (scale.scope, scale.From, scale.to, scale.duration) = (Fruit_anim_Script.Scope.Scale, Vector3.one, new Vector3(2, 2, 2), 0.1f);
        Fruit_anim_Script turn = Host.Add<Fruit_anim_Script>("Fruit2", scene, false);
        turn.target = Host.Obj("Pear", scene);
        (turn.scope, turn.From, turn.to, turn.duration) = (Fruit_anim_Script.Scope.Eulers, Vector3.zero, new Vector3(0, 0, 90), 0.1f);
        scale.gameObject.SetActive(true);
        turn.gameObject.SetActive(true);
        // Both finish the 0.1 s move by 0.15 s, and two seconds later both are back at their From
        // values.
        Play.Do("wait 0.15");
        Assert.Equal(new Vector3(2, 2, 2), scale.target.transform.localScale);
        Assert.Equal(new Vector3(0, 0, 90), turn.target.transform.eulerAngles);
        Play.Do("wait 2");
        Assert.Equal(Vector3.one, scale.target.transform.localScale);
        Assert.Equal(Vector3.zero, turn.target.transform.eulerAngles);
    }

    [Fact]
    public void ExitQuitsTheApplication()
    {
        GameObject scene = Scene();
        // OnExit is wired to a button so the click goes through the UI; it sets Player.quit and
        // logs "Appication Quit".
        Host.Btn("Exit", scene, Host.Add<Exit>("ExitHolder", scene).OnExit);
        Play.Do("click Helpers/Exit");
        Assert.True(Player.quit);
        Assert.True(Play.Logged("Appication Quit"));
    }
}
