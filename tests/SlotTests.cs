/*
 * Drives the slot game scene through the Play harness and checks both what the fake game server
 * receives and what the UI shows. Each test calls Open to reset shared static state and enter the
 * scene. It queues a canned SlotSpin or History answer with a "reply" command before the click
 * that sends the request, then advances simulated time with "wait" and inspects objects by path
 * under S. Spins counts the SlotSpin requests the server has recorded, which is how auto, hold and
 * free spins are shown to wait for each reply before sending the next.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

public class SlotTests
{
    /// <summary>
    /// Prefix for every slot object path; the trailing slash lets child names be appended directly.
    /// </summary>
    const string S = "Canvas/Slots/";
    // Symbols 1-7 are the regular cards, 8 the wild, 9 the scatter, 10 the bonus card.
    const string Grid = "1,2,3,4,5, 8,9,10,6,7, 1,1,1,1,1";

    /// <summary>
    /// Logs in to the lobby zone as user 7 with 1000 and opens the slot game with the theme it starts with;
    /// fromLobby: logs in with LobbyLogin and taps the lobby's slot title instead, as a person would.
    /// </summary>
    static void Open(string themesFolder = null, bool fromLobby = false)
    {
        // Static collections outlive a scene, so the log and the bet lines are cleared for each
        // test; Play.Logged then sees only this test's lines.
        Play.Start();
        Debug.lines.Clear();
        BetLine.collection.Clear();
        // Without a folder argument, theme downloads report failure ("OnThemeDownload False"), so
        // only the built-in barbarian theme is built.
        SlotTheme.themesFolder = themesFolder ?? Path.Combine(Path.GetTempPath(), "no-slot-themes");
        if (fromLobby)
        {
            // The splash moves to Login after four seconds, so the lobby login can only start once
            // 4.1 seconds have passed.
            Play.Do("wait 4.1");
            Play.LobbyLogin();
            Play.Do("click Canvas/Games/SlotGame", "wait 5");
            return;
        }
        // User id and funds are set before login, so requests carry userId 7 and the HUD starts at
        // "1,000.00".
        UserStatics.userId.Value = 7;
        UserStatics.realMoney.Value = 1000;
        SFS.Login("player7", "", GameStatics.LobbyZone, null, null);
        Play.Do("wait 0.2");
        SceneManager.LoadScene("SlotGame");
        Play.Do("wait 0.1");
    }

    /// <summary>
    /// Builds the JSON the server would send. win and balance are written with the default double
    /// formatting, and extra must begin with a comma: Reply("1,2", 600, 1552) gives
    /// {"slotArray":[1,2],"winAmt":600,"currentBalance":1552}.
    /// </summary>
    static string Reply(string cards, double win, double balance, string extra = "") =>
        "{\"slotArray\":[" + cards + "],\"winAmt\":" + win + ",\"currentBalance\":" + balance + extra + "}";

    /// <summary>
    /// The answer is queued before the click so the request is served at once. The 1.1 seconds
    /// cover the whole spin, since the reels still animate at 0.5 seconds.
    /// </summary>
    static void Spin(string reply) => Play.Do("reply SlotSpin " + reply, "click " + S + "Controls/Spin", "wait 1.1");

    /// <summary>
    /// Names of the direct children only, in sibling order.
    /// </summary>
    static string[] Names(string path) => Play.Find(path).transform.Cast<Transform>().Select(t => t.name).ToArray();

    static int Spins => Server.GameServer.Requests.Count(r => r.Cmd == "SlotSpin");

    static SlotMachine Machine => Play.Find(S + "Machine").GetComponent<SlotMachine>();

    [Fact]
    public void SpinSendsTheBetAndShowsTheReplyOnTheReels()
    {
        // Entering from the lobby uses the lobby login's funds, so the HUD shows 250.50 rather
        // than the 1000 Open sets.
        Open(fromLobby: true);
        Assert.Equal("250.50", Play.Text(S + "Hud/Funds"));
        // BetMinus then BetPlus leaves the per-line bet at 2, and LinesMinus drops the lines to
        // 24, so the request carries 24 × 2 = 48 as totalbet.
        Play.Do("click " + S + "Controls/BetMinus", "click " + S + "Controls/BetPlus", "click " + S + "Controls/LinesMinus");
        Play.Do("reply SlotSpin " + Reply(Grid, 600, 1552, ",\"isPayline\":true,\"payLines\":[\"Line 1\",\"Line 4\"],\"payLineIndex\":[0,3]"));
        // Half a second in, the reels show only their row animation and the Spin control is
        // removed until the result is shown.
        Play.Do("click " + S + "Controls/Spin", "wait 0.5");
        var sent = Server.GameServer.Requests.Single(r => r.Cmd == "SlotSpin").Params;
        Assert.Equal(48, sent.GetDouble("totalbet"));
        Assert.Equal(24, sent.GetInt("betLines"));
        Assert.Equal(2, sent.GetDouble("betOnOneLine"));
        Assert.Equal(7, sent.GetInt("userId"));
        Assert.Equal(GameStatics.Fruit_SlotId, sent.GetInt("gameId"));
        Assert.Equal(new[] { "RowAnimation" }, Names(S + "Reels/Reel1"));
        Assert.Null(Play.Find(S + "Controls/Spin"));

        Play.Do("wait 0.6");
        // Symbol v is the theme's card v-1, laid out row by row.
        Assert.Equal(new[] { "card1", "card-1", "card1" }, Names(S + "Reels/Reel1"));
        Assert.Equal(new[] { "card3", "card-3", "card1" }, Names(S + "Reels/Reel3"));
        Assert.Equal(new[] { "card5", "card7", "card1" }, Names(S + "Reels/Reel5"));
        Assert.Equal("600", Play.Text(S + "Hud/Win"));
        Assert.Equal("1,552.00", Play.Text(S + "Hud/Funds"));
        Assert.Equal("Line 1\nLine 4", Play.Text(S + "Hud/WinLines"));
        // One drawn line for each of the two paying lines in the reply.
        Assert.Equal(2, Names(S + "Lines").Length);
        // Line 4 runs through rows 0,1,2,1,0.
        Vector2[] points = Play.Find(S + "Lines").transform.GetChild(1).GetComponent<UILineRenderer>().Points;
        // Rows sit 100 units apart downward, so rows 0,1,2,1,0 give y values 0, -100, -200, -100,
        // 0.
        Assert.Equal(new[] { 0f, -100f, -200f, -100f, 0f }, points.Select(p => p.y));
        Assert.NotNull(Play.Find(S + "Effects/BigWin"));
        Assert.NotNull(Play.Find(S + "Controls/Spin"));
    }

    [Fact]
    public void WinEffectFollowsTheThresholds()
    {
        Open();
        // Wins of 499 show no effect, 500 shows BigWin, 1999 shows MegaWin and 2000 shows
        // UltraWin; each new spin removes the previous effect.
        Spin(Reply(Grid, 499, 1000));
        Assert.DoesNotContain(new[] { "BigWin", "MegaWin", "UltraWin" }, e => Play.Find(S + "Effects/" + e) != null);
        Spin(Reply(Grid, 500, 1000));
        Assert.NotNull(Play.Find(S + "Effects/BigWin"));
        Spin(Reply(Grid, 1999, 1000));
        Assert.Null(Play.Find(S + "Effects/BigWin"));
        // The Mega and Ultra texts are only filled after a further second.
        Play.Do("wait 1");
        Assert.Equal("MEGA WIN", Play.Text(S + "Effects/MegaWin/Title"));
        Assert.Equal("$1,999", Play.Text(S + "Effects/MegaWin/Amount"));
        Spin(Reply(Grid, 2000, 1000));
        Assert.Null(Play.Find(S + "Effects/MegaWin"));
        Play.Do("wait 1");
        Assert.Equal("$2000", Play.Text(S + "Effects/UltraWin/Amount"));
    }

    [Fact]
    public void FailedSpinShowsTheErrorAndFreesTheMachine()
    {
        Open();
        // The failure is queued before auto-spin starts, so the first request fails. Auto-spin
        // then stops: after 3 more seconds there is still one request, the reels keep three cards
        // and the funds are unchanged.
        Play.Do("fail SlotSpin Insufficient balance", "click " + S + "Controls/Auto", "click " + S + "Controls/AutoSpins/5", "wait 1");
        Assert.Equal("Insufficient balance", Play.Text("Canvas/Toast/Message"));
        Assert.Equal(3, Names(S + "Reels/Reel2").Length);
        Assert.NotNull(Play.Find(S + "Controls/Spin"));
        Play.Do("wait 3");
        Assert.Equal(1, Spins);
        Assert.Equal("1,000.00", Play.Text(S + "Hud/Funds"));
    }

    [Fact]
    public void AutoSpinSpinsNTimesEachAfterItsReply()
    {
        Open();
        // With no reply queued, no second request follows within four seconds. In the loop, each
        // reply lowers the balance by 25 and the next spin goes out within 3.2 seconds, up to
        // five, ending at 1000 − 5 × 25 = 875.
        Play.Do("click " + S + "Controls/Auto", "click " + S + "Controls/AutoSpins/5", "wait 4");
        Assert.Equal(1, Spins);
        for (int i = 1; i <= 5; i++)
        {
            Play.Do("reply SlotSpin " + Reply(Grid, 0, 1000 - 25 * i), "wait 3.2");
            Assert.Equal(Math.Min(i + 1, 5), Spins);
        }
        Play.Do("wait 4");
        Assert.Equal(5, Spins);
        Assert.Equal("875.00", Play.Text(S + "Hud/Funds"));
        Assert.Null(Play.Find(S + "Controls/Stop"));
    }

    [Fact]
    public void HoldSpinsUntilStopAndStopShowsTheResultAtOnce()
    {
        Open();
        // Holding Spin keeps spinning, and the second request follows the first reply. Stop then
        // lays out the queued result within 0.1 seconds instead of finishing the animation, and no
        // third request is sent.
        Play.Do("click " + S + "Controls/Spin/Hold", "reply SlotSpin " + Reply(Grid, 0, 975), "wait 3.2");
        Assert.Equal(2, Spins);
        Play.Do("reply SlotSpin " + Reply(Grid, 0, 950), "wait 0.2");
        Assert.Equal(new[] { "RowAnimation" }, Names(S + "Reels/Reel1"));
        Play.Do("click " + S + "Controls/Stop", "wait 0.1");
        Assert.Equal(new[] { "card1", "card-1", "card1" }, Names(S + "Reels/Reel1"));
        Play.Do("wait 5");
        Assert.Equal(2, Spins);
        Assert.NotNull(Play.Find(S + "Controls/Spin"));
    }

    [Fact]
    public void InfoPanelTabsShowPaytablePayLinesAndRules()
    {
        Open();
        Play.Do("click " + S + "Info");
        string cards = S + "InfoPanel/PayTableData/Page1/";
        Assert.Equal(7, Names(cards + "Cards").Length);
        // The second regular card's payouts for three, four and five of a kind.
        Assert.Equal("3  x  -  10\n4  x  -  40\n5  x  -  200", Play.Find(cards + "Cards").transform.GetChild(1).Find("Info").GetComponent<Text>().text);
        Assert.Equal("card2", Play.Find(cards + "Cards").transform.GetChild(1).Find("Holder").GetChild(0).name);
        Assert.Equal(new[] { "card-1" }, Names(cards + "Wild/Holder"));
        Assert.Equal(new[] { "card-3" }, Names(cards + "Bonus/Holder"));
        Assert.NotNull(Play.Find(S + "InfoPanel/Tabs/PayTable/Selected"));

        // Each tab removes the previous tab's content and marks itself Selected.
        Play.Do("click " + S + "InfoPanel/Tabs/PayLines");
        Assert.Null(Play.Find(S + "InfoPanel/PayTableData"));
        Assert.Equal("barbarian_betlines", Play.Find(S + "InfoPanel/PayLines/BetLinesImage").GetComponent<Image>().sprite.name);
        Play.Do("click " + S + "InfoPanel/Tabs/Rules");
        Assert.Null(Play.Find(S + "InfoPanel/PayLines"));
        Assert.NotNull(Play.Find(S + "InfoPanel/Rules/Text"));
        Assert.NotNull(Play.Find(S + "InfoPanel/Tabs/Rules/Selected"));

        // Closing and reopening the panel rebuilds the paytable with seven cards, not fourteen.
        Play.Do("click " + S + "InfoPanel/Close", "click " + S + "Info");
        Assert.Equal(7, Names(cards + "Cards").Length);
    }

    [Fact]
    public void HistoryListsTheSessionsAndTotals()
    {
        Open();
        // Queued before the History tab is opened, because opening it sends the request.
        Play.Do("reply History {\"sessions\":[\"S-1\",\"S-2\"],\"playedLines\":[25,10],\"play\":[25.0,10.0],\"win\":[600.0,0.0],\"totalPlay\":35.0,\"totalWin\":600.0}");
        Play.Do("click " + S + "Info", "click " + S + "InfoPanel/Tabs/History", "wait 0.1");
        Assert.Equal(7, Server.GameServer.Requests.Single(r => r.Cmd == "History").Params.GetInt("userId"));
        string rows = S + "InfoPanel/History/Rows";
        Assert.Equal(2, Names(rows).Length);
        Transform second = Play.Find(rows).transform.GetChild(1);
        // Columns are the row number, session, lines, played and won, with doubles shown without
        // decimals.
        Assert.Equal(new[] { "2", "S-2", "10", "10", "0" }, second.Cast<Transform>().Select(t => t.GetComponent<Text>().text));
        Assert.Equal("35", Play.Text(S + "InfoPanel/History/PlayTotal"));
        Assert.Equal("600", Play.Text(S + "InfoPanel/History/WinTotal"));
    }

    [Fact]
    public void ThemesBuildTheirPoolsAndAFailedDownloadIsReported()
    {
        Open();
        Play.Do("wait 0.3");
        // The default folder only yields the barbarian pool, and the panda theme is not built.
        OPool pool = Play.Find(S + "Themes/barbarian/barbarianPool").GetComponent<OPool>();
        Assert.Equal(11, pool.objects.Length);
        Assert.True(Play.Logged("OnThemeDownload False"));
        Assert.Null(Play.Find(S + "Themes/panda/pandaPool"));

        // A new folder per run, named with a Guid, so runs cannot see each other's files; it is
        // deleted in finally even when an assertion fails.
        string folder = Path.Combine(Path.GetTempPath(), "slot-themes-" + Guid.NewGuid().ToString("N"));
        string panda = Path.Combine(folder, "Slots/Themes/Panda");
        Directory.CreateDirectory(panda);
        // File names the panda theme looks for; each file is written only so that it exists.
        foreach (string f in "bg 2 BetLines 01 03 04 05 06 07 12 effect_003 anim1 anim2 anim3 anim4 21 20".Split(' '))
            File.WriteAllText(Path.Combine(panda, f + ".png"), "png");
        try
        {
            Open(folder);
            Play.Do("wait 2");
            SlotTheme theme = Play.Find(S + "Themes/panda").GetComponent<SlotTheme>();
            Assert.NotNull(Play.Find(S + "Themes/panda/pandaPool"));
            // Seven regular cards, then the scatter and jackpot ids from GameStatics, in that
            // order.
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, GameStatics.ScatterCardID, GameStatics.JackpotCardID }, theme.cards.Select(c => c.id));
            Assert.Equal("03", theme.cards[1].image.sprite.name);
            Assert.Equal("2", Play.Find(S + "Themes/panda/Frame").GetComponent<Image>().sprite.name);
            Assert.Equal(25, theme.betLines.Count);
        }
        finally { Directory.Delete(folder, true); }
    }

    [Fact]
    public void FreeSpinsComeOnTheirOwnEachAfterItsReply()
    {
        Open();
        // A reply granting free spins shows a popup with the count as text and as a theme image.
        Spin(Reply(Grid, 0, 975, ",\"freeSpins\":2"));
        Assert.Equal("+2", Play.Text(S + "Effects/FreeSpins/Popup/Count"));
        Assert.Equal("barbarian_free2", Play.Find(S + "Effects/FreeSpins/Popup/FreeCount/Number").GetComponent<Image>().sprite.name);
        // Once the popup closes, the first free spin is sent without a click. Each later one waits
        // for the previous reply, so two free spins make three requests in all.
        Play.Do("wait 2.5");
        Assert.Null(Play.Find(S + "Effects/FreeSpins/Popup"));
        Assert.Equal(2, Spins);
        Play.Do("wait 3", "reply SlotSpin " + Reply(Grid, 0, 975), "wait 3.2", "reply SlotSpin " + Reply(Grid, 0, 975), "wait 4");
        Assert.Equal(3, Spins);
    }

    [Fact]
    public void WheelOfFortunePaysItsPrizeAndClosesIntoTheNextSpin()
    {
        Open();
        // Seeds the random generator so the wheel stops at the same place on every run.
        UnityEngine.Random.generator = new System.Random(3);
        // Auto-spin stays paused while the wheel is open, so only one request is seen until it is
        // closed.
        Play.Do("click " + S + "Controls/Auto", "click " + S + "Controls/AutoSpins/5");
        Play.Do("reply SlotSpin " + Reply(Grid, 0, 975, ",\"bonus\":true"), "wait 1.1");
        Assert.Equal("$ 1,000", Play.Text(S + "Effects/Wheel/Pivot/Amounts/Amount8"));
        Play.Do("click " + S + "Effects/Wheel/Spin", "wait 8");
        // The prize text starts with "$ "; dropping those two characters and the commas turns "$
        // 1,000" into 1000.
        double prize = double.Parse(Play.Text(S + "Effects/Wheel/Prize").Substring(2).Replace(",", ""));
        Assert.Contains(prize, new double[] { 50, 100, 150, 200, 250, 500, 750, 1000 });
        // The prize is added to both the balance from the reply and the current bet's win.
        Assert.Equal(975 + prize, Machine.userFunds);
        Assert.Equal(prize, Machine.currentBet.totalAmtWon);
        Assert.Equal(1, Spins);
        Play.Do("click " + S + "Effects/Wheel/Close", "wait 1");
        Assert.Null(Play.Find(S + "Effects/Wheel"));
        // Closing the wheel resumes auto-spin, which sends the second request.
        Play.Do("wait 2");
        Assert.Equal(2, Spins);
    }

    [Fact]
    public void JackpotShowsItsImagesThenTheWin()
    {
        Open();
        // The HUD takes jackpotAmt (5000), while the effect shows jackpotWinAmt (250) and
        // jackpotName after about two seconds of row animation.
        Spin(Reply(Grid, 250, 1225, ",\"isJackpot\":true,\"jackpotName\":\"MINI\",\"jackpotWinAmt\":250,\"jackpotAmt\":5000"));
        Assert.Equal("5,000", Play.Text(S + "Hud/Jackpot"));
        Assert.False(Play.Find(S + "Effects/Jackpot/Image2").GetComponent<Image>().enabled);
        Assert.NotNull(Play.Find(S + "Effects/Jackpot/RowAnimation"));
        Play.Do("wait 2");
        Assert.True(Play.Find(S + "Effects/Jackpot/Image3").GetComponent<Image>().enabled);
        Assert.Null(Play.Find(S + "Effects/Jackpot/RowAnimation"));
        Assert.Equal("MINI", Play.Text(S + "Effects/Jackpot/JackpotText/Name"));
        Assert.Equal("250", Play.Text(S + "Effects/Jackpot/JackpotText/Amount"));
    }

    [Fact]
    public void BetLinesForAGridAreCappedAndRowMajor()
    {
        Open();
        // A 5 by 3 grid has 25 lines, so asking for 20 gives 20 and asking for 30 gives 25.
        Assert.Equal(20, BetLine.GetList(5, 3, 20).Count);
        Assert.Equal(25, BetLine.GetList(5, 3, 30).Count);
        Assert.Equal(new[] { 0, 6, 12, 8, 4 }, BetLine.GetList(5, 3, 25)[3].indexes);
        // There are no lines for a 3 by 3 grid, so the lookup throws.
        Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => BetLine.GetList(3, 3, 9));
        // Loaded again, the scene's lines take the place of the destroyed ones.
        SceneManager.LoadScene("SlotGame");
        Play.Do("wait 0.1");
        Assert.Equal(25, BetLine.GetList(5, 3, 30).Count);
        // Even after the reload, the first line is found and not null.
        Assert.True(BetLine.GetList(5, 3, 1)[0] != null);
    }
}
