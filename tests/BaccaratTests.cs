using System;
using System.IO;
using System.Linq;
using Baccarat;
using Server;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

public class BaccaratTests
{
    /// <summary>
    /// Canned user details with a balance of 5000 and gameStatus 0. Tests vary it with Replace, for
    /// example 600.0 for a small balance or gameStatus 1 for maintenance.
    /// </summary>
    const string Details = "reply GetUserDetails {\"dbResult\":true,\"user_avtar\":2,\"real_money\":5000.0,\"first_name\":\"Ann\",\"last_name\":\"Lee\",\"gameStatus\":0,\"game_status\":0,\"message\":\"hi\"}";
    /// <summary>
    /// Canned deal result: player card indices 3,17, banker 5,20,40, a banker win of 400 and a new
    /// balance of 4800 in amount.
    /// </summary>
    const string Deal = "reply Deal {\"betStatus\":true,\"playerCardIndex\":\"3,17\",\"bankerCardIndex\":\"5,20,40\",\"playerScore\":[3,7],\"bankerScore\":[5,2,6],\"gameWin\":\"bankerWin\",\"winamount\":400.0,\"amount\":4800.0,\"winner\":[\"bankerWin\"]}";

    /// <summary>Logs in as ann (as the login does), then opens the table as a lobby title does.</summary>
    static void Enter(string details = Details, int min = 100, int max = 3000)
    {
        Play.Start();
        // Last-round stakes are static and feed Repeat, so they are emptied here to keep a
        // previous test's round from being replayed.
        foreach (BaccaratBets.Category c in new[] { BaccaratBets.PlayerCategory, BaccaratBets.bankerCategory, BaccaratBets.TieCategory })
            c.lastBetStorage.Clear();
        // Static like the stakes, so it is reset here rather than carried over from a previous
        // test.
        BaccaratBets.setPlayerBalance = 0;
        UserStatics.username.Value = "ann";
        UserStatics.userId.Value = 7;
        // Enters the lobby zone first, and loading the scene then moves the session to
        // BaccaratZone, as the first test checks.
        SFS.Login("ann", "", GameStatics.LobbyZone, null, null);
        // The wait lets the login finish. The replies are queued in the order the scene asks for
        // them, GetUserDetails then BetInfo, with min and max spliced into the BetInfo JSON.
        Play.Do("wait 0.2", details, "reply BetInfo {\"minBet\":" + min + ",\"maxBet\":" + max + "}");
        SceneManager.LoadScene("Baccart");
        // Gives the scene time to start, switch zone and take both replies.
        Play.Do("wait 0.1");
    }


    /// <summary>
    /// Reads the label on each chip under an area, in placing order. A label carries the area's
    /// running total, so two 100 chips read 100 then 200.
    /// </summary>
    static string[] Chips(string area) =>
        Play.Find("Canvas/" + area + "/Coins").transform.Cast<Transform>().Select(t => t.GetChild(0).GetComponent<UnityEngine.UI.Text>().text).ToArray();

    [Fact]
    public void EnteringTheTableJoinsTheZoneThenShowsLimitsAndBalance()
    {
        Enter();
        Assert.Equal(GameStatics.BaccaratZone, SFS.currentZone);
        // Entering sends only these two requests, in this order.
        Assert.Equal(new[] { "GetUserDetails", "BetInfo" }, GameServer.Requests.Select(r => r.Cmd));
        Assert.Equal("MIN: 100", Play.Text("Canvas/Min"));
        Assert.Equal("MAX: 3000", Play.Text("Canvas/Max"));
        Assert.Equal("5000", Play.Text("Canvas/Balance"));
        Assert.False(Shown("Canvas/Loading/Overlay"));
    }

    [Fact]
    public void ChipsGoOnTheAreasAndMoveTheStakeAndBalance()
    {
        Enter();
        Play.Do("click Canvas/Player");
        // With no chip chosen yet, clicking an area places nothing.
        Assert.Empty(Chips("Player"));
        Play.Do("click Canvas/Chips/Chip500");
        Assert.True(Shown("Canvas/Chips/Chip500/Highlight"));
        Play.Do("click Canvas/Chips/Chip100");
        Assert.False(Shown("Canvas/Chips/Chip500/Highlight"));
        Assert.True(Shown("Canvas/Chips/Chip100/Highlight"));
        Play.Do("click Canvas/Player", "click Canvas/Player", "click Canvas/Banker", "click Canvas/Tie");
        Assert.Equal(new[] { "100", "200" }, Chips("Player"));
        Assert.Equal(new[] { "100" }, Chips("Banker"));
        Assert.Equal(new[] { "100" }, Chips("Tie"));
        // Player holds 200, Banker 100 and Tie 100, so the stake is 400 and the balance is 5000 −
        // 400 = 4600.
        Assert.Equal("400", Play.Text("Canvas/Play"));
        Assert.Equal("4600", Play.Text("Canvas/Balance"));
    }

    [Fact]
    public void ChipsPastTheTableMaximumOrTheBalanceAreRefused()
    {
        Enter(min: 100, max: 2500);
        // A 2000 chip on Player fits under 2500, but the same chip on Banker would bring the total
        // to 4000, so it is refused with the alert.
        Play.Do("click Canvas/Chips/Chip2000", "click Canvas/Player", "click Canvas/Banker");
        Assert.Equal("The overall maximum play \npoint is 2500.", Play.Text("Canvas/Alert/Text1"));
        Assert.Empty(Chips("Banker"));
        Play.Do("click Canvas/Alert/Ok", "click Canvas/Chips/Chip500", "click Canvas/Banker");
        // 500 on Banker makes exactly 2500, which is accepted, so the maximum itself is within the
        // limit.
        Assert.Equal("2500", Play.Text("Canvas/Play"));

        // Second entry with a balance of 600. The first 500 on Tie leaves 100, so the second 500
        // opens the low-balance panel and is not placed.
        Enter(Details.Replace("5000.0", "600.0"));
        Play.Do("click Canvas/Chips/Chip500", "click Canvas/Tie", "click Canvas/Tie");
        Assert.True(Shown("Canvas/LowBalance"));
        Assert.Equal(new[] { "500" }, Chips("Tie"));
        Assert.Equal("100", Play.Text("Canvas/Balance"));
    }

    [Fact]
    public void DealShowsCardsScoresAndWinnerThenOpensTheNextRound()
    {
        Enter();
        Play.Do("click Canvas/Chips/Chip500", "click Canvas/Player", "click Canvas/Chips/Chip100", "click Canvas/Tie", Deal, "click Canvas/Deal");
        var deal = GameServer.Requests.Last();
        Assert.Equal("Deal", deal.Cmd);
        // The request carries each area's stake, with 0 for an area left empty, and the user name.
        Assert.Equal(500, deal.Params.GetDouble("playerBet"));
        Assert.Equal(0, deal.Params.GetDouble("bankerBet"));
        Assert.Equal(100, deal.Params.GetDouble("tieBet"));
        Assert.Equal("ann", deal.Params.GetUtfString("userName"));
        Assert.True(Shown("Canvas/Player/Mask"));
        // While the deal runs the areas are masked, and a further chip is refused, which leaves
        // the single 500 chip.
        Play.Do("click Canvas/Chips/Chip500", "click Canvas/Player");
        Assert.Single(Chips("Player"));

        // 5.8 seconds covers the card animation. Each card index becomes a sprite name, and slot n
        // holds the card at position n, so index 17 lands in player slot 1.
        Play.Do("wait 5.8");
        string Card(string side, int slot) => Play.Find("Canvas/" + side + "Cards/Slot" + slot).transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite.name;
        Assert.Equal("card17", Card("Player", 1));
        Assert.Equal("card40", Card("Banker", 2));
        // The player drew two cards, so the third slot stays empty.
        Assert.Empty(Play.Find("Canvas/PlayerCards/Slot2").transform.Cast<Transform>());
        // Each score box shows the last entry of its array: 7 from [3,7] and 6 from [5,2,6].
        Assert.Equal("7", Play.Text("Canvas/PlayerScore/Text"));
        Assert.Equal("6", Play.Text("Canvas/BankerScore/Text"));
        Assert.True(Shown("Canvas/BankerWin"));
        // Win shows winamount 400 and Play the round's stake, 500 + 100 = 600. The balance takes
        // amount 4800 from the reply.
        Assert.Equal("400", Play.Text("Canvas/WinObject/Text"));
        Assert.Equal("600", Play.Text("Canvas/PlayObject/Text"));
        Assert.Equal("4800", Play.Text("Canvas/Balance"));

        // Two more seconds reset the table for the next round.
        Play.Do("wait 2");
        Assert.Empty(Chips("Player"));
        Assert.Empty(Play.Find("Canvas/BankerCards/Slot0").transform.Cast<Transform>());
        Assert.False(Shown("Canvas/BankerWin") || Shown("Canvas/Player/Mask") || Shown("Canvas/PlayerScore"));
        Assert.Equal("0", Play.Text("Canvas/Play"));
        Play.Do("click Canvas/Chips/Chip500", "click Canvas/Banker");
        Assert.Equal(new[] { "500" }, Chips("Banker"));
        // The new stake comes off the 4800 from the deal reply: 4800 − 500 = 4300.
        Assert.Equal("4300", Play.Text("Canvas/Balance"));
    }

    [Fact]
    public void ATotalOutsideTheLimitsOrAFailedDealLeavesTheTableOpen()
    {
        Enter(min: 200);
        // A 100 total is under the 200 minimum, so no Deal request is sent and the limits alert
        // shows.
        Play.Do("click Canvas/Chips/Chip100", "click Canvas/Banker", "click Canvas/Deal", "wait 0.1");
        Assert.DoesNotContain(GameServer.Requests, r => r.Cmd == "Deal");
        Assert.Equal("The play total must be between 200 and 3000.", Play.Text("Canvas/Alert/Text1"));

        // A second 100 on Banker makes 200. The fail line makes the server answer Deal with an
        // error, and its message is shown as sent.
        Play.Do("click Canvas/Alert/Ok", "click Canvas/Banker", "fail Deal Server busy", "click Canvas/Deal", "wait 0.1");
        Assert.Equal("Server busy", Play.Text("Canvas/Alert/Text1"));
        // A reply with an empty player card list counts as a failed deal with a generic message,
        // and the table is not locked.
        Play.Do("click Canvas/Alert/Ok", Deal.Replace("\"3,17\"", "\"\""), "click Canvas/Deal", "wait 0.1");
        Assert.Equal("The deal failed, please try again.", Play.Text("Canvas/Alert/Text1"));
        Assert.False(Shown("Canvas/Banker/Mask") || Shown("Canvas/RedInfo"));

        Play.Do("click Canvas/Alert/Ok", "click Canvas/Banker");
        // The failed deals kept the stake. A third 100 gives labels 100, 200, 300 and a balance of
        // 5000 − 300 = 4700.
        Assert.Equal(new[] { "100", "200", "300" }, Chips("Banker"));
        Assert.Equal("4700", Play.Text("Canvas/Balance"));
        Play.Do(Deal, "click Canvas/Deal");
        // The next successful deal sends the full 300 that survived both failures.
        Assert.Equal(300, GameServer.Requests.Last().Params.GetDouble("bankerBet"));
    }

    [Fact]
    public void ClearRefundsThenRepeatAndDoubleReplayTheLastRound()
    {
        Enter(min: 100, max: 2000);
        // Clear returns the 1000 staked, and Repeat stays hidden because no round has been played
        // yet.
        Play.Do("click Canvas/Chips/Chip500", "click Canvas/Player", "click Canvas/Player", "click Canvas/Clear");
        Assert.Empty(Chips("Player"));
        Assert.Equal("5000", Play.Text("Canvas/Balance"));
        Assert.False(Shown("Canvas/Repeat"));

        // Chip500 is still selected, so Player gets 500, then Banker gets 100. Eight seconds
        // covers the deal plus the reset.
        Play.Do("click Canvas/Player", "click Canvas/Chips/Chip100", "click Canvas/Banker", Deal, "click Canvas/Deal", "wait 8");
        Assert.True(Shown("Canvas/Repeat"));
        Assert.False(Shown("Canvas/Deal"));
        Play.Do("click Canvas/Repeat");
        Assert.Equal(new[] { "500" }, Chips("Player"));
        Assert.Equal(new[] { "100" }, Chips("Banker"));
        // Repeat replays 500 and 100 from the 4800 left after the deal, 4800 − 600 = 4200, and
        // Deal comes back in place of Repeat.
        Assert.Equal("4200", Play.Text("Canvas/Balance"));
        Assert.True(Shown("Canvas/Deal"));

        // Double turns 600 into 1200 and takes 600 more from the balance.
        Play.Do("click Canvas/Double");
        Assert.Equal("1200", Play.Text("Canvas/Play"));
        Assert.Equal("3600", Play.Text("Canvas/Balance"));
        Play.Do("click Canvas/Double");
        // Doubling again would make 2400, over the 2000 maximum, so it is refused and the stake
        // stays at 1200.
        Assert.Equal("The overall maximum play \npoint is 2000", Play.Text("Canvas/Alert/Text1"));
        Assert.Equal("1200", Play.Text("Canvas/Play"));

        // Clearing a repeated round refunds the 1200 and puts Repeat back in place of Deal.
        Play.Do("click Canvas/Alert/Ok", "click Canvas/Clear");
        Assert.Equal("4800", Play.Text("Canvas/Balance"));
        Assert.True(Shown("Canvas/Repeat"));
        Assert.False(Shown("Canvas/Deal"));
    }

    [Fact]
    public void DoubleAndRepeatPastTheBalanceShowTheBalancePanel()
    {
        // 300 on the table and 400 left: doubling takes only 300 more.
        Enter(Details.Replace("5000.0", "700.0"));
        Play.Do("click Canvas/Chips/Chip100", "click Canvas/Player", "click Canvas/Player", "click Canvas/Player", "click Canvas/Double");
        Assert.False(Shown("Canvas/LowBalance"));
        Assert.Equal("600", Play.Text("Canvas/Play"));
        Assert.Equal("100", Play.Text("Canvas/Balance"));
        // With 100 left, a second double needing 600 opens the panel and changes nothing.
        Play.Do("click Canvas/Double");
        Assert.True(Shown("Canvas/LowBalance"));
        Assert.Equal("600", Play.Text("Canvas/Play"));

        // The deal leaves a balance of 500. Repeat needs 600, so it shows the panel and places no
        // chip at all.
        Play.Do("click Canvas/LowBalance/Ok", Deal.Replace("4800.0", "500.0"), "click Canvas/Deal", "wait 8");
        Play.Do("click Canvas/Repeat");
        Assert.True(Shown("Canvas/LowBalance"));
        Assert.Empty(Chips("Player"));
        Assert.Empty(BaccaratBets.PlayerCategory.betStorage);
        Assert.Equal("500", Play.Text("Canvas/Balance"));
    }

    [Fact]
    public void MaintenanceShowsItsPanelAndKeepsTheBalanceAtZero()
    {
        // gameStatus 1 puts the table into maintenance.
        Enter(Details.Replace("\"gameStatus\":0", "\"gameStatus\":1"));
        Assert.True(Shown("Canvas/Maintenance"));
        // The balance is held at zero, so even a 100 chip opens the low-balance panel.
        Play.Do("click Canvas/Chips/Chip100", "click Canvas/Player");
        Assert.True(Shown("Canvas/LowBalance"));
    }

    [Fact]
    public void ALostConnectionLogsBackInToTheGameZoneAfterFiveSeconds()
    {
        Enter();
        // drop cuts the server connection, and the overlay shows the reconnect message.
        Play.Do("drop", "wait 0.1");
        Assert.Equal("Reconnecting...", Play.Text("Canvas/Loading/Overlay/Message"));
        // 4.6 seconds after the drop the client is still disconnected. By 5.2 seconds it has
        // logged back into the Baccarat zone, not the lobby.
        Play.Do("wait 4.5");
        Assert.False(SFS.connected);
        Play.Do("wait 0.6");
        Assert.Equal(GameStatics.BaccaratZone, SFS.currentZone);
        Assert.False(Shown("Canvas/Loading/Overlay"));
    }

    [Fact]
    public void AFailedZoneSwitchSendsThePlayerBackToLogin()
    {
        // Skips Enter, so only the lobby login happens. The next login, which is the scene's zone
        // switch, is set to fail.
        Play.Start();
        SFS.Login("ann", "", GameStatics.LobbyZone, null, null);
        Play.Do("wait 0.2", "fail login Zone full");
        SceneManager.LoadScene("Baccart");
        Play.Do("wait 0.2");
        Assert.Equal("Failed to connect server, please login again.", Play.Text("Canvas/Popup/Message"));
        // Button1 on the failure popup loads the Login scene.
        Play.Do("click Canvas/Popup/Button1", "wait 0.2");
        Assert.Equal("Login", Player.activeScene);
    }

    [Fact]
    public void QuitLogsOutAndDisconnects()
    {
        Enter();
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { Play.Do("quit"); }
        finally { Console.SetOut(console); }
        Assert.True(Player.quit);
        // Quit logs out of the Baccarat zone rather than the lobby, then disconnects.
        Assert.Contains("server <- logout (zone " + GameStatics.BaccaratZone + ")", output.ToString());
        Assert.False(SFS.connected);
    }
}
