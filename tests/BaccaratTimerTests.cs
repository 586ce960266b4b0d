using System.Linq;
using BaccaratTimer;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BaccaratTimerTests
{
    /// <summary>
    /// Every scene path in these tests sits under the canvas root.
    /// </summary>
    const string T = "Canvas/";

    /// <summary>Logs in to the lobby zone through SFS and opens the table, as the lobby does.</summary>
    static void Enter(double money = 10000)
    {
        Play.Start();
        // Clock events are static and would otherwise fire from a previous test's session into
        // this one.
        GameClock.RemoveAllEvents();
        // Clears the last-round stakes that Repeat replays, together with saveLastBetsAmount and
        // GameUI.modified, which are static too.
        foreach (BetType t in new[] { BetType.Player, BetType.banker, BetType.Tie }) BaccaratBets.GetCategory(t).lastBetStorage.Clear();
        BaccaratBets.saveLastBetsAmount = 0;
        GameUI.modified = false;
        UserStatics.username.Value = "alice";
        UserStatics.userId.Value = 7;
        // This is the balance the scene starts from, and the first test sees 10000 on screen.
        UserStatics.realMoney.Value = money;
        SFS.Login("alice", "", GameStatics.LobbyZone, null, null);
        Play.Do("wait 0.1");
        // No replies are queued before loading. Open answers the scene's requests after they have
        // been sent.
        SceneManager.LoadScene("BaccaratTimer");
        Play.Do("wait 0.1");
    }

    /// <summary>The session info reply: the session began `elapsed` seconds ago by the server's clock.</summary>
    static string Session(int elapsed, int betPlacedTime = 53, int sessionCreationOn = 60) =>
        "reply GetCurrentSessionInfo {\"dbResult\":true,\"gameMaintain\":0,\"session_id\":\"41\",\"sessionCreationTime\":\"2024-05-01 10:00:00\"," +
        "\"serverCurrentTime\":\"2024-05-01 10:00:" + elapsed.ToString("00") + "\",\"betPlacedTime\":" + betPlacedTime + ",\"sessionCreationOn\":" + sessionCreationOn + "}";

    static void Open(int elapsed = 5, int max = 10000, int betPlacedTime = 53, int sessionCreationOn = 60)
    {
        Play.Do("reply BetInfo {\"minBet\":100,\"maxBet\":" + max + "}", Session(elapsed, betPlacedTime, sessionCreationOn));
    }

    /// <summary>
    /// Shown means Play.Find returns an object for the path under the canvas.
    /// </summary>
    static bool Shown(string path) => Play.Find(T + path) != null;

    static void Bet(string chip, string area) => Play.Do("click " + T + "Chips/Chip" + chip, "click " + T + area);

    /// <summary>
    /// Lists each chip image in an area's stack as sprite:label. Every label carries the area's
    /// total, so a 2000 and a 100 read chip2000:2100, chip100:2100.
    /// </summary>
    static string[] Stack(string area) =>
        Play.Find(T + area + "/Stack").GetComponentsInChildren<Image>().Select(i => i.sprite.name + ":" + i.GetComponentInChildren<Text>().text).ToArray();

    /// <summary>
    /// Returns every recorded server request with this command, in the order sent.
    /// </summary>
    static (string Cmd, Sfs2X.Entities.Data.SFSObject Params, Sfs2X.Entities.Room Room)[] Sent(string cmd) =>
        Server.GameServer.Requests.Where(r => r.Cmd == cmd).ToArray();

    [Fact]
    public void EnteringSwitchesZoneShowsLimitsAndRunsTheSessionClock()
    {
        Enter();
        Assert.Equal(GameStatics.BaccaratTimerZone, SFS.currentZone);
        Assert.Single(Sent("BetInfo"));
        Open(elapsed: 5);
        Assert.Equal("MIN: 100", Play.Text(T + "Min"));
        Assert.Equal("MAX: 10000", Play.Text(T + "Max"));
        Assert.Equal("10000", Play.Text(T + "Balance"));
        Assert.True(Shown("PlaceYourBets"));
        // At 5 + 3.1 = 8.1 s the greeting is gone and the clock shows 60 − 8 = 52 seconds to the
        // deal.
        Play.Do("wait 3.1");
        Assert.False(Shown("PlaceYourBets"));
        Assert.Equal("52", Play.Text(T + "Clock"));
        // The table locks at 50 s, inside the 53 s bet window; the last call follows at 55 s.
        Play.Do("wait 41.6");
        Assert.False(Shown("NoMoreBets"));
        // At 49.7 s chips can still be placed.
        Assert.True(Object.FindObjectOfType<GameUI>().allowCoinInstance);
        Play.Do("wait 0.4");
        // At 50.1 s the table locks: chips are refused and the areas are masked.
        Assert.True(Shown("NoMoreBets"));
        Assert.False(Object.FindObjectOfType<GameUI>().allowCoinInstance);
        Assert.True(Shown("Player/Mask"));
        Play.Do("wait 4.6");
        Assert.False(Shown("LastChance"));
        Play.Do("wait 0.4");
        Assert.True(Shown("LastChance"));
    }

    [Fact]
    public void SessionPastItsDealTimeShowsTheInProgressPopup()
    {
        Enter();
        // 62 s is past the 60 s deal time, so the round shows as in progress with the clock at 0,
        // and no stake is sent in the next 10 s.
        Open(elapsed: 62);
        Assert.True(Shown("InProgress"));
        Assert.False(Shown("PlaceYourBets"));
        Assert.Equal("0", Play.Text(T + "Clock"));
        Play.Do("wait 10");
        Assert.Empty(Sent("BetPlaced"));
    }

    [Fact]
    public void ChipsAreCheckedAgainstLimitAndBalanceAndTheStakeIsSentAtBackupsAndNoMoreBets()
    {
        Enter(money: 2000);
        Open(elapsed: 5, max: 5000);
        Bet("1000", "Player");
        Bet("500", "Banker");
        // 2000 − 1000 − 500 leaves 500, with 1500 staked.
        Assert.Equal("500", Play.Text(T + "Balance"));
        Assert.Equal("1500", Play.Text(T + "Play"));
        // 1000 more is over the 500 left, so the low-balance panel shows instead.
        Bet("1000", "Tie");
        Assert.True(Shown("LessBalance"));
        Play.Do("click " + T + "LessBalance/Ok");
        // 5000 on Tie would make 6500, over the 5000 limit. The limit alert shows although the
        // balance is short too, so the limit is checked first.
        Bet("5000", "Tie");
        Assert.Equal("The overall maximum play \npoint is 5000.", Play.Text(T + "AlertPanel/Text1"));
        Play.Do("click " + T + "AlertPanel/Ok");
        Assert.False(Shown("AlertPanel"));
        // A 100 chip passes both checks and leaves 400.
        Bet("100", "Tie");
        Assert.Equal(new[] { "chip100:100" }, Stack("Tie"));
        Assert.Equal("400", Play.Text(T + "Balance"));

        Play.Do("wait 5");
        // By 10 s into the session, one BetPlaced carries the user id and all three stakes.
        var sent = Assert.Single(Sent("BetPlaced"));
        Assert.Equal(7, sent.Params.GetInt("userId"));
        Assert.Equal(new[] { 1000.0, 500, 100 }, new[] { "playerbet", "bankerbet", "tiebet" }.Select(sent.Params.GetDouble));
        Play.Do("wait 15");
        // Nothing more is sent by about 25 s.
        Assert.Single(Sent("BetPlaced"));
        Bet("100", "Banker");
        // The second send, at the lock, carries Banker at 500 + 100 = 600.
        Play.Do("wait 30");
        Assert.Equal(2, Sent("BetPlaced").Length);
        Assert.Equal(600, Sent("BetPlaced")[1].Params.GetDouble("bankerbet"));
        Bet("100", "Banker");
        // The chip placed after the lock is refused, so the balance stays at 400 − 100 = 300.
        Assert.Equal("300", Play.Text(T + "Balance"));
    }

    [Fact]
    public void TheRoundDealsCardsShowsTheWinnerAndResetsTheTable()
    {
        Enter();
        Open(elapsed: 5);
        Bet("1000", "Player");
        Bet("500", "Player");
        // At about 55 s the bet reply, the dealt cards, the win type, the win with the new balance
        // and the last wins arrive. Five more seconds start the dealing.
        Play.Do("wait 50", "reply BetPlaced {\"betStatus\":true,\"message\":\"ok\"}",
            "push Cards {\"playercard\":[3,17],\"bankercard\":[25,40,7],\"playerPoint\":[3,7],\"bankerPoint\":[5,5,2]}",
            "push WinType {\"winType\":\"playerWin\"}",
            "push Winner {\"winAmt\":3000,\"currentBalance\":11500}",
            "reply LastGameWin {\"dbResult\":true,\"message\":\"\",\"gameWins\":[\"playerWin\",\"bankerWin\",\"tie\"]}",
            "wait 5");
        Assert.Equal("card3", Play.Find(T + "PlayerCards/Slot1/Card(Clone)").GetComponent<Image>().sprite.name);
        // The player score reads 3, the first playerPoint entry, at this stage of the dealing.
        Assert.Equal("3", Play.Text(T + "PlayerCards/Score/Text"));
        Image blink = Play.Find(T + "Player/Blink").GetComponent<Image>();
        int lit = 0;
        // Steps at 30 frames a second for up to 5 s until the win popup shows. It then counts how
        // many of the next 45 frames have the blink image on, and 10 to 35 means it flashes rather
        // than staying lit or dark.
        for (int i = 0; i < 150 && !Shown("WinPopup"); i++) { Player.Frame(1f / 30f); }
        for (int i = 0; i < 45; i++) { Player.Frame(1f / 30f); if (blink.enabled) lit++; }
        Assert.InRange(lit, 10, 35);
        // By now both player cards are out in dealt order, and the banker score shows the last
        // bankerPoint, 2.
        Assert.Equal(new[] { "card3", "card17" }, Play.Find(T + "PlayerCards").GetComponentsInChildren<Image>().Select(i => i.sprite.name));
        Assert.Equal("2", Play.Text(T + "BankerCards/Score/Text"));
        Assert.True(Shown("PlayerWins"));
        // Win shows winAmt, Play the 1500 stake, and the balance takes the pushed currentBalance.
        Assert.Equal("3000", Play.Text(T + "WinPopup/Amount"));
        Assert.Equal("1500", Play.Text(T + "PlayPopup/Amount"));
        Assert.Equal("11500", Play.Text(T + "Balance"));
        Assert.Equal(new[] { "playerWin", "bankerWin", "tie" }, Play.Find(T + "LastWins").GetComponentsInChildren<Image>().Select(i => i.sprite.name));

        // The details reply ends the round: the balance takes real_money 11600 and the table is
        // reset.
        Play.Do("reply GetUserDetails {\"user_avtar\":2,\"real_money\":11600,\"first_name\":\"A\",\"last_name\":\"B\",\"game_status\":0,\"message\":\"\"}", "wait 1");
        // The details request names the user set in Enter.
        Assert.Equal("alice", Sent("GetUserDetails")[0].Params.GetUtfString("userName"));
        Assert.Equal("11600", Play.Text(T + "Balance"));
        Assert.Empty(Stack("Player"));
        Assert.Null(Play.Find(T + "PlayerCards/Slot1/Card(Clone)"));
        Assert.False(Shown("PlayerWins") || Shown("WinPopup") || Shown("Player/Mask"));
        Assert.Equal("0", Play.Text(T + "Play"));
        Assert.True(Object.FindObjectOfType<GameUI>().allowCoinInstance);
        Assert.Equal("repeat", Play.Find(T + "Repeat").GetComponent<Image>().sprite.name);
        Play.Do("click " + T + "Repeat");
        // Repeat replays the 1500 as one stack entry and takes it from 11600, leaving 10100.
        Assert.Equal(new[] { "chip1000:1500" }, Stack("Player"));
        Assert.Equal("10100", Play.Text(T + "Balance"));
    }

    [Fact]
    public void DoubleDoublesWithinTheBalanceAndClearRefundsEverything()
    {
        Enter(money: 1500);
        Open();
        Play.Do("click " + T + "Double");
        // With nothing staked, Double takes nothing.
        Assert.Equal("1500", Play.Text(T + "Balance"));
        Bet("500", "Player");
        Bet("100", "Tie");
        Assert.Equal("double", Play.Find(T + "Double").GetComponent<Image>().sprite.name);
        // 600 staked and 900 left: doubling takes only 600 more.
        Play.Do("click " + T + "Double");
        // Player goes from 500 to 1000 and Tie from 100 to 200, so 1200 is staked and 300 is left.
        Assert.Equal("1200", Play.Text(T + "Play"));
        Assert.Equal("300", Play.Text(T + "Balance"));
        Assert.Equal(1000, BaccaratBets.GetCategory(BetType.Player).TotalBet);
        // Doubling 1200 needs 1200 more than the 300 left, so the panel shows and the total stays
        // at 1200.
        Play.Do("click " + T + "Double");
        Assert.True(Shown("LessBalance"));
        Assert.Equal(1200, BaccaratBets.GetTotalBet());
        Play.Do("click " + T + "Clear");
        // Clear refunds the whole 1200 and dims its own button.
        Assert.Equal("1500", Play.Text(T + "Balance"));
        Assert.Equal("0", Play.Text(T + "Play"));
        Assert.Empty(Stack("Player"));
        Assert.Empty(Stack("Tie"));
        Assert.Equal("clear_off", Play.Find(T + "Clear").GetComponent<Image>().sprite.name);
        Play.Do("click " + T + "Double");
        // Double after a clear has nothing to double, so the total stays at 0.
        Assert.Equal(0, BaccaratBets.GetTotalBet());
    }

    [Fact]
    public void HistoryRulesSoundAndTheExitPopupToTheLobby()
    {
        Enter();
        // Adds a Lobby scene to the player's list if it is absent, so leaving the table has a
        // scene to load. The guard stops a second copy when tests share the list.
        if (!Player.scenes.Any(s => s.name == "Lobby")) Player.scenes.Add(("Lobby", () => Host.Obj("Lobby")));
        Open();
        Play.Do("click " + T + "Info");
        Assert.True(Shown("InfoPanel/RulesPanel"));
        Play.Do("click " + T + "InfoPanel/History");
        Assert.False(Shown("InfoPanel/RulesPanel"));
        // Opening history asks the server for the user's rounds.
        Assert.Equal(7, Sent("BaccaratHistory")[0].Params.GetInt("userId"));
        Play.Do("reply BaccaratHistory {\"message\":\"\",\"dbResult\":true,\"gameIdHistory\":[\"G1\",\"G2\"],\"betHistory\":[100,200],\"winHistory\":[0,400],\"totalBetHistory\":300,\"totalWinHistory\":400}");
        // Each history row reads number, game id, bet and win, following the order of the reply's
        // arrays.
        Assert.Equal(new[] { "1", "G1", "100", "0", "2", "G2", "200", "400" },
            Play.Find(T + "InfoPanel/HistoryPanel/Items").GetComponentsInChildren<Text>().Select(t => t.text));
        Assert.Equal("400", Play.Text(T + "InfoPanel/HistoryPanel/WinTotal"));
        Play.Do("click " + T + "InfoPanel/Rules");
        Assert.True(Shown("InfoPanel/RulesPanel") && !Shown("InfoPanel/HistoryPanel"));
        Play.Do("click " + T + "InfoPanel/Cross");
        Assert.False(Shown("InfoPanel"));

        Play.Do("click " + T + "Sound");
        // Sound on stores a sound key, and turning it off deletes the key again.
        Assert.True(PlayerPrefs.HasKey("sound") && Shown("Sound/On") && !Shown("Sound/Off"));
        Play.Do("click " + T + "Sound");
        Assert.False(PlayerPrefs.HasKey("sound") || Shown("Sound/On"));

        Play.Do("key Escape");
        // Escape opens the exit panel, and No closes it without leaving.
        Play.Do("click " + T + "ExitPanel/No");
        Assert.False(Shown("ExitPanel"));
        Bet("100", "Player");
        // Exceptions are counted first, so the test fails only on ones raised while leaving with a
        // stake down and over the next 60 s.
        int faults = Debug.lines.Count(l => l.StartsWith("exception"));
        Play.Do("key Escape", "click " + T + "ExitPanel/Yes", "wait 60");
        Assert.Equal("Lobby", Player.activeScene);
        Assert.Equal(faults, Debug.lines.Count(l => l.StartsWith("exception")));
    }

    [Fact]
    public void LostConnectionLogsBackInToTheTimedZone()
    {
        Enter();
        Open();
        Play.Do("drop", "wait 0.1");
        Assert.Equal("Reconnecting...", Play.Text(T + "Loading/Overlay/Message"));
        Play.Do("wait 5");
        // Five seconds after the drop the client is back in the timer zone, not the lobby.
        Assert.Equal(GameStatics.BaccaratTimerZone, SFS.currentZone);
        Assert.False(Shown("Loading/Overlay"));
    }

    [Fact]
    public void SessionTimesComeFromTheServerClockRoundedToFiveSeconds()
    {
        Enter();
        // 12 s into a 50 s session with a 44 s bet window: backups at 15 and 25 s (10 s is past),
        // no more bets at 43 rounded to 45 s, last chance at 45 s, cards at 50 s.
        Open(elapsed: 12, betPlacedTime: 44, sessionCreationOn: 50);
        Bet("100", "Player");
        // Nothing is sent by 14.8 s, and at 15.2 s the 15 s backup goes out.
        Play.Do("wait 2.8");
        Assert.Empty(Sent("BetPlaced"));
        Play.Do("wait 0.4");
        Assert.Single(Sent("BetPlaced"));
        Bet("100", "Player");
        // After 29.3 s more the 25 s backup has gone out, but the table has not locked.
        Play.Do("wait 29.3");
        Assert.False(Shown("LastChance") || Shown("NoMoreBets"));
        Assert.Equal(2, Sent("BetPlaced").Length);
        Bet("100", "Player");
        Play.Do("wait 0.4");
        // Lock and last chance come together, with a third send carrying the last chip, and the
        // clock shows 50 − 45 = 5.
        Assert.True(Shown("LastChance") && Shown("NoMoreBets"));
        Assert.Equal(3, Sent("BetPlaced").Length);
        Assert.Equal("5", Play.Text(T + "Clock"));
    }

    [Fact]
    public void GameClockFiresEachEventOnceInTimeOrder()
    {
        Play.Start();
        GameClock.RemoveAllEvents();
        string order = "";
        GameClock.AddEvent(new ClockEvent(GameClock.GetFutureTime(2), () => order += "c"));
        GameClock.AddEvent(new ClockEvent(GameClock.GetFutureTime(1), () => order += "a"));
        // Two events share the 1 s time and one is due at 2 s.
        GameClock.AddEvent(new ClockEvent(GameClock.GetFutureTime(1), () => order += "b"));
        Play.Do("wait 0.9");
        Assert.Equal("", order);
        Play.Do("wait 0.2");
        // Events with equal times fire in the order they were added.
        Assert.Equal("ab", order);
        // An event that is already due fires on the next update, ahead of the later c.
        GameClock.AddEvent(new ClockEvent(GameClock.GetFutureTime(-1), () => order += "d"));
        Play.Do("wait 2");
        Assert.Equal("abdc", order);
        GameClock.AddEvent(new ClockEvent(GameClock.GetFutureTime(1), () => order += "e"));
        // RemoveAllEvents drops e before it is due.
        GameClock.RemoveAllEvents();
        Play.Do("wait 2");
        Assert.Equal("abdc", order);
    }

    [Fact]
    public void StacksOfMoreThanFourChipsAreRebuiltFromTheBiggestChips()
    {
        Enter();
        Open();
        for (int i = 0; i < 4; i++) Bet("500", "Banker");
        // Four 500 chips stay as four images.
        Assert.Equal(4, Stack("Banker").Length);
        Bet("100", "Banker");
        // A fifth chip makes 2100, and the stack is rebuilt from the biggest chips as 2000 + 100.
        Assert.Equal(new[] { "chip2000:2100", "chip100:2100" }, Stack("Banker"));
        for (int i = 0; i < 3; i++) Bet("1000", "Banker");
        // Three 1000 chips bring the total to 5100, rebuilt as 5000 + 100.
        Assert.Equal(new[] { "chip5000:5100", "chip100:5100" }, Stack("Banker"));
    }
}
