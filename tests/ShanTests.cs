/*
 * Drives the Shan lobby and table scenes end to end through Play. Each test builds its starting
 * point with Lobby, Table or Seated, where each helper calls the one before it. It then feeds
 * server replies, pushes, clicks, typed text and waits as input lines. Finally it checks the
 * visible UI, the requests recorded in GameServer.Requests and static game state. JSON in the
 * constants and Do calls is written with single quotes, which the local Do swaps for double quotes
 * before Play.Do runs the lines. Every test starts from Play.Start through Lobby, and the assembly
 * attribute in Play.cs runs the tests one at a time.
 */
using System.Linq;
using Server;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Play;

public class ShanTests
{
    /// <summary>
    /// Table info for T1 with four seats. bob is banker in seat 0 with a 500 pot, cat is in seat 2,
    /// and seats 1 and 3 are empty (blank name, id 0). Buy-in limits are 100 to 1000.
    /// </summary>
    const string Info = "push Info {'tableName':'T1','gameTableId':1,'moneyType':'real','maxPlayers':4,'bettingTimer':5,'gameId':7,'bankerpotAmount':500,'minBuyIn':100,'maxBuyIn':1000,'bankerName':'bob','playersName':['bob','','cat',''],'playerBets':[500,0,0,0],'playersID':[2,0,3,0],'playersAmount':[900,0,700,0],'playersAvtar':['1','','2',''],'playerType':[true,false,true,false],'sessionId':'S1','cardDistributed':false,'openCardPlayers':[],'autoDrawCardPlayers':[],'cardDealPlayers':[],'playerOpenCards':[]}";
    /// <summary>
    /// The same table after amy takes seat 1 with 300 and id 1, carrying session S2. Its roomName
    /// is T1, so it is applied, unlike the T9 pushes in the last test.
    /// </summary>
    const string PlayersInfo = "push PlayersInfo {'roomName':'T1','status':true,'gameRestarted':false,'cardDistributed':false,'playersName':['bob','amy','cat',''],'playerType':[true,true,true,false],'playersID':[2,1,3,0],'playersAmount':[900,300,700,0],'playersAvtar':['1','0','2',''],'resevedSeats':[],'reservedSeatsUsers':[],'playerBets':[500,0,0,0],'sessionId':'S2'}";
    /// <summary>
    /// Path prefix for the four-seat layout. The SeatN index matches the index in the pushed
    /// arrays: bob is Seat0, amy Seat1 and cat Seat2.
    /// </summary>
    const string Seats = "Canvas/Table/Seats4/";

    /// <summary>Input lines with ' for " in the JSON.</summary>
    static void Do(params string[] lines) => Play.Do(lines.Select(l => l.Replace('\'', '"')).ToArray());

    /// <summary>
    /// Opens the lobby as amy with 5000 real money and no table recorded in
    /// GameplaySfsEvents.roomName. It logs in through SFS directly instead of through the Login
    /// scene, then loads ShanLobby. The short waits let the login and the scene load finish before
    /// the next step.
    /// </summary>
    static void Lobby()
    {
        Play.Start();
        UserStatics.username.Value = "amy";
        UserStatics.realMoney.Value = 5000;
        GameplaySfsEvents.roomName = string.Empty;
        SFS.Login("amy", "", GameStatics.LoginZone, null, null);
        Play.Do("wait 0.1");
        SceneManager.LoadScene("ShanLobby");
        Play.Do("wait 0.1");
    }

    /// <summary>
    /// Answers the lobby's TableList with one waiting table, joins it, then answers BalanceInfo and
    /// pushes Info. amy ends up watching the table, not seated. The wait after Join lets the table
    /// scene open before the replies arrive.
    /// </summary>
    static void Table()
    {
        Lobby();
        Do("reply TableList {'tableName':['T1'],'maxPlayers':[4],'players':[2],'tableStatus':['Waiting']}", "wait 0.1",
            "click Canvas/Lobby/Tables/T1/Join", "wait 0.3",
            "reply BalanceInfo {'lowBal':false,'userAmount':5000,'minAmount':100,'maxAmount':1000}", Info, "wait 0.1");
    }

    /// <summary>At the table, amy bought in at seat 1.</summary>
    static void Seated()
    {
        // Picks seat 1, types 300, which lies inside Info's 100 to 1000 limits, and buys in. The
        // server accepts, and PlayersInfo then shows amy in her seat.
        Table();
        Do("click Canvas/Table/SelectSeats4/Seat1", "type Canvas/Table/BuyInPopUp/Amount 300", "click Canvas/Table/BuyInPopUp/BuyIn",
            "reply JoinIn {'status':true,'authenticationStatus':true}", PlayersInfo, "wait 0.1");
    }

    /// <summary>
    /// Uses LastOrDefault rather than Play.Sent's Last. Tests call Assert.Null on it to show that a
    /// command was never sent, as in the over-limit buy-in and bet cases.
    /// </summary>
    static SFSObject Sent(string cmd) => GameServer.Requests.LastOrDefault(r => r.Cmd == cmd).Params;
    /// <summary>
    /// Sprite names encode what is shown, e.g. avatar1 for playersAvtar '1' and card17 for card
    /// value 17.
    /// </summary>
    static string Sprite(string path) => Play.Find(path).GetComponent<Image>().sprite.name;
    /// <summary>
    /// The DealCard component on the table's draw popup, read directly for its button states and
    /// its first and last card images.
    /// </summary>
    static DealCard Deal => TableUI.instance.drawDealtPopUp.GetComponent<DealCard>();

    [Fact]
    public void EnteringTheLobbyWelcomesTheUserAndListsTheTables()
    {
        // Before any TableList reply, the loading overlay is up and the first request asks for
        // status ALL. The reply clears the overlay.
        Lobby();
        Assert.Equal("Shaan_Lobby", SFS.currentZone);
        Assert.Equal("Lobby", SFS.currentRoom.Name);
        Assert.Equal("Welcome amy", Play.Text("Canvas/Lobby/Welcome"));
        Assert.Equal("5000", Play.Text("Canvas/Lobby/Balance"));
        Assert.Equal(new[] { "ALL" }, Sent("TableList").GetUtfStringArray("status"));
        Assert.True(Shown("Canvas/Loading/Overlay"));
        // The Seats text is players/maxPlayers, so T1 with 1 of 4 shows "1/4". T2's status string
        // is shown as given.
        Do("reply TableList {'tableName':['T1','T2'],'maxPlayers':[4,6],'players':[1,6],'tableStatus':['Waiting','Full']}", "wait 0.1");
        Assert.Equal("1/4", Play.Text("Canvas/Lobby/Tables/T1/Seats"));
        Assert.Equal("Full", Play.Text("Canvas/Lobby/Tables/T2/Status"));
        Assert.False(Shown("Canvas/Loading/Overlay"));
    }

    [Fact]
    public void StatusFilterAsksAgainWithTheChosenStatusesOrAll()
    {
        Lobby();
        // The second reply replaces the whole list, so T1's row disappears once Running is chosen.
        Do("reply TableList {'tableName':['T1'],'maxPlayers':[4],'players':[1],'tableStatus':['Waiting']}", "click Canvas/Lobby/Status/Running",
            "reply TableList {'tableName':['T3'],'maxPlayers':[2],'players':[2],'tableStatus':['Running']}", "wait 0.1");
        Assert.False(Shown("Canvas/Lobby/Tables/T1"));
        Assert.Equal("2/2", Play.Text("Canvas/Lobby/Tables/T3/Seats"));
        // The status buttons toggle, and each click resends TableList with the chosen statuses
        // upper-cased in the order chosen. Trace: Running gives [RUNNING], adding Waiting gives
        // [RUNNING, WAITING], removing Running gives [WAITING], and removing Waiting leaves none,
        // which is sent as [ALL].
        Assert.Equal(new[] { "RUNNING" }, Sent("TableList").GetUtfStringArray("status"));
        Assert.True(Shown("Canvas/Lobby/Status/Running/Active"));
        Do("click Canvas/Lobby/Status/Waiting");
        Assert.Equal(new[] { "RUNNING", "WAITING" }, Sent("TableList").GetUtfStringArray("status"));
        Do("click Canvas/Lobby/Status/Running");
        Assert.Equal(new[] { "WAITING" }, Sent("TableList").GetUtfStringArray("status"));
        Assert.False(Shown("Canvas/Lobby/Status/Running/Active"));
        Do("click Canvas/Lobby/Status/Waiting");
        Assert.Equal(new[] { "ALL" }, Sent("TableList").GetUtfStringArray("status"));
    }

    [Fact]
    public void PickingATableOpensItWithItsSeatCountAndInfoFillsTheSeats()
    {
        Table();
        // Joining moves to the Gameplay scene and to room T1 in the game zone. The seat count
        // comes from the list's maxPlayers of 4.
        Assert.Equal("Gameplay", Player.activeScene);
        Assert.Equal(4, GameStatics.maxSeatnumber);
        Assert.Equal("Shaan_Game", SFS.currentZone);
        Assert.Equal("T1", SFS.currentRoom.Name);
        Assert.Contains(GameServer.Requests, r => r.Cmd == "BalanceInfo" && r.Room.Name == "T1");
        Assert.False(Shown("Canvas/Loading/Overlay"));
        Assert.Equal("Id: T1", Play.Text("Canvas/Table/TableName"));
        // Info fills each named seat with name, amount and avatar. Seat 1 has a blank name, so its
        // seat is hidden and its seat-select button is shown instead, while occupied seat 0 has no
        // select button.
        Assert.Equal("bob", Play.Text(Seats + "Seat0/Name"));
        Assert.Equal("900", Play.Text(Seats + "Seat0/Amount"));
        Assert.Equal("avatar1", Sprite(Seats + "Seat0/Avatar"));
        Assert.Equal("cat", Play.Text(Seats + "Seat2/Name"));
        Assert.False(Shown(Seats + "Seat1"));
        Assert.False(Shown("Canvas/Table/SelectSeats4/Seat0"));
        Assert.True(Shown("Canvas/Table/SelectSeats4/Seat1"));
        Assert.False(Shown("Canvas/Table/Seats6"));
        // Disabling and re-enabling TableUI makes it choose the layout again from maxSeatnumber.
        // At 6, the Seats6 group shows and both four-seat groups hide.
        TableUI.instance.enabled = false;
        GameStatics.maxSeatnumber = 6;
        TableUI.instance.enabled = true;
        Assert.True(Shown("Canvas/Table/Seats6"));
        Assert.False(Shown("Canvas/Table/Seats4"));
        Assert.False(Shown("Canvas/Table/SelectSeats4"));
    }

    [Fact]
    public void BuyInSendsSeatAmountAndAutoRebuyWithinTheLimits()
    {
        Table();
        Do("click Canvas/Table/SelectSeats4/Seat1");
        // The popup's Max and Balance come from the BalanceInfo reply (maxAmount 1000, userAmount
        // 5000).
        Assert.Equal("1000", Play.Text("Canvas/Table/BuyInPopUp/Max"));
        Assert.Equal("5000", Play.Text("Canvas/Table/BuyInPopUp/Balance"));
        // 1500 exceeds maxAmount, so no JoinIn is sent and the note shows the 100 to 1000 range
        // from BalanceInfo.
        Do("type Canvas/Table/BuyInPopUp/Amount 1500", "click Canvas/Table/BuyInPopUp/BuyIn");
        Assert.Null(Sent("JoinIn"));
        Assert.Equal("Enter an amount from 100 to 1000", Play.Text("Canvas/Table/BuyInPopUp/Note"));
        // A valid 300 with AutoRebuy toggled on sends the chosen seat index, the amount as a
        // double and the toggle state.
        Do("type Canvas/Table/BuyInPopUp/Amount 300", "click Canvas/Table/BuyInPopUp/AutoRebuy", "click Canvas/Table/BuyInPopUp/BuyIn");
        SFSObject joinIn = Sent("JoinIn");
        Assert.Equal(1, joinIn.GetInt("seatNumber"));
        Assert.Equal(300, joinIn.GetDouble("amountForGame"));
        Assert.True(joinIn.GetBool("autoRebuy"));

        // A refused JoinIn shows the server's message and leaves the buy-in popup open, so BuyIn
        // can be clicked again. Acceptance closes both the message and the popup, and free seat 3
        // can no longer be picked.
        Do("reply JoinIn {'status':false,'message':'Not enough balance'}", "wait 0.1");
        Assert.Equal("Not enough balance", Play.Text("Canvas/Table/InsufficientBalance/Message"));
        Assert.True(Shown("Canvas/Table/BuyInPopUp"));
        Do("click Canvas/Table/BuyInPopUp/BuyIn", "reply JoinIn {'status':true,'authenticationStatus':true}", "wait 0.1");
        Assert.False(Shown("Canvas/Table/InsufficientBalance"));
        Assert.False(Shown("Canvas/Table/BuyInPopUp"));
        Assert.False(Shown("Canvas/Table/SelectSeats4/Seat3"));
        // PlayersInfo seats amy, sets the session label, and marks bob's seat as banker.
        Do(PlayersInfo, "wait 0.1");
        Assert.Equal("amy", Play.Text(Seats + "Seat1/Name"));
        Assert.Equal("S2", Play.Text("Canvas/Table/Session"));
        Assert.True(Shown(Seats + "Seat0/Banker"));
    }

    [Fact]
    public void BetTurnOpensThePanelWithOwnLimitsAndPlayerBetUpdatesTheSeat()
    {
        Seated();
        int vibrations = Handheld.vibrations;
        // BetTurn's arrays are parallel to betPlayers. amy is second, so the panel shows her
        // limits 10 and 200 rather than cat's 20 and 400. Every listed player's seat shows a turn
        // timer, and the device vibrates once.
        Do("push BetTurn {'minBet':[20,10],'maxBet':[400,200],'betPlayers':['cat','amy']}", "wait 0.1");
        Assert.Equal("10", Play.Text("Canvas/Table/BetPanel/Min"));
        Assert.Equal("200", Play.Text("Canvas/Table/BetPanel/Max"));
        Assert.True(Shown(Seats + "Seat1/TurnTimer"));
        Assert.True(Shown(Seats + "Seat2/TurnTimer"));
        Assert.Equal(vibrations + 1, Handheld.vibrations);
        // 500 is above amy's max of 200, so nothing is sent.
        Do("type Canvas/Table/BetPanel/Amount 500", "click Canvas/Table/BetPanel/Bet");
        Assert.Null(Sent("BetPlaced"));
        Do("type Canvas/Table/BetPanel/Amount 50", "click Canvas/Table/BetPanel/Bet");
        Assert.Equal(50, Sent("BetPlaced").GetDouble("betAmt"));
        // Pot bets amy's maximum, 200.
        Do("click Canvas/Table/BetPanel/Pot");
        Assert.Equal(200, Sent("BetPlaced").GetDouble("betAmt"));
        // A refused bet keeps the panel open, and an accepted one closes it.
        Do("reply BetPlaced {'betStatus':false,'message':'Too late'}", "wait 0.1");
        Assert.True(Shown("Canvas/Table/BetPanel"));
        Do("reply BetPlaced {'betStatus':true}", "wait 0.1");
        Assert.False(Shown("Canvas/Table/BetPanel"));

        // placedBy 1 is amy's id, so her seat takes the new amount 250 and bet 50 and her timer
        // stops. Only the placer's seat changes: cat's seat keeps 700 though this push lists 650.
        Do("push PlayerBet {'bet':50,'placedBy':1,'placedByName':'amy','playersName':['bob','amy','cat',''],'playersAmount':[900,250,650,0],'playerBets':[500,50,50,0]}", "wait 0.1");
        Assert.Equal("250", Play.Text(Seats + "Seat1/Amount"));
        Assert.Equal("50", Play.Text(Seats + "Seat1/Bet/Text"));
        Assert.False(Shown(Seats + "Seat1/TurnTimer"));
        Assert.Equal("700", Play.Text(Seats + "Seat2/Amount"));

        // With the vibrate preference at 0, a new bet turn leaves the vibration count unchanged.
        PlayerPrefs.SetInt("vibrate", 0);
        Do("push BetTurn {'minBet':[10],'maxBet':[200],'betPlayers':['amy']}", "wait 0.1");
        Assert.Equal(vibrations + 1, Handheld.vibrations);
    }

    [Fact]
    public void DrawingACardShowsItAndTheCountdownClosesThePanel()
    {
        Seated();
        // amy is second in dealPlayers, so her drawStatus true enables Draw and her holdStatus
        // false disables Hold. cat's seat shows its timer.
        Do("push CardDealTurn {'cardDeal':true,'dealPlayers':['cat','amy'],'drawStatus':[false,true],'holdStatus':[true,false]}", "wait 0.1");
        Assert.True(Deal.drawButton.interactable);
        Assert.False(Deal.holdButton.interactable);
        Assert.True(Shown(Seats + "Seat2/TurnTimer"));
        Do("click Canvas/Table/DrawPopUp/Draw");
        // Draw sends isDraw 1 and disables Draw, so a second click cannot send again.
        Assert.Equal(1, Sent("DealCard").GetInt("isDraw"));
        Assert.False(Deal.drawButton.interactable);
        // The cards string "5,17,30" fills the popup with card5 first and card30 last, and amy's
        // third seat card gets card30. The 1.1 s wait covers the deal before the checks.
        Do("reply DealCard {'cardDealStatus':true}",
            "push PlayerDrawCard {'drawCardPlayer':'amy','cards':'5,17,30','roomName':'T1','cardType':'8 Points'}", "wait 1.1");
        Assert.Equal("card5", Deal.firstCard.sprite.name);
        Assert.Equal("card30", Deal.lastCard.sprite.name);
        Assert.Equal("card30", Sprite(Seats + "Seat1/Cards/Card2"));
        Assert.Equal("8 Points", Play.Text(Seats + "Seat1/Bubble/Text"));
        // placedBy 3 is cat's id, so cat's timer stops and the card type appears over cat's seat.
        Do("push PlayerCardType {'cardType':'9 Points','placedBy':3,'placedByName':'cat'}", "wait 0.1");
        Assert.False(Shown(Seats + "Seat2/TurnTimer"));
        Assert.Equal("9 Points", Play.Text(Seats + "Seat2/Bubble/Text"));
        // The popup closes on a countdown from the turn push. 4.5 s after it (0.1 + 1.1 + 0.1 +
        // 3.2) the popup is still shown, and by 5.1 s it is gone.
        Do("wait 3.2");
        Assert.True(Shown("Canvas/Table/DrawPopUp"));
        Do("wait 0.6");
        Assert.False(Shown("Canvas/Table/DrawPopUp"));
    }

    [Fact]
    public void HoldShowsOwnCardsAndARefusedDealShowsTheMessage()
    {
        Seated();
        // In CardDistribution, -1 marks a face-down card and amy's own '5,17,' shows her values.
        // The trailing comma leaves an empty last entry.
        Do("push CardDistribution {'cards':['-1,-1,','5,17,','-1,-1,'],'playerNames':['bob','amy','cat'],'roomName':'T1'}",
            "push CardDealTurn {'cardDeal':true,'dealPlayers':['amy'],'drawStatus':[true],'holdStatus':[true]}", "wait 1.1",
            "click Canvas/Table/DrawPopUp/Hold");
        // Hold sends isDraw 0 and closes the popup at once. After the deal wait, amy's faces show
        // in place of her backs.
        Assert.Equal(0, Sent("DealCard").GetInt("isDraw"));
        Assert.False(Shown("Canvas/Table/DrawPopUp"));
        Do("wait 1.1");
        Assert.True(Shown(Seats + "Seat1/Cards/Card1"));
        Assert.False(Shown(Seats + "Seat1/CardBacks/Back0"));
        // A refused DealCard shows the server's message in the InvalidBet panel.
        Do("reply DealCard {'cardDealStatus':false,'message':'Not your turn'}", "wait 0.1");
        Assert.Equal("Not your turn", Play.Text("Canvas/Table/InvalidBet/Message"));
    }

    [Fact]
    public void ASecondDealTurnRestartsTheCountdown()
    {
        Seated();
        // The second turn push, 2 s after the first, restarts the countdown. 4.5 s after it (6.5 s
        // after the first) the popup is still up, and 0.7 s later it has closed.
        Do("push CardDealTurn {'cardDeal':true,'dealPlayers':['amy'],'drawStatus':[true],'holdStatus':[true]}", "wait 2",
            "push CardDealTurn {'cardDeal':true,'dealPlayers':['amy'],'drawStatus':[true],'holdStatus':[true]}", "wait 4.5");
        Assert.True(Shown("Canvas/Table/DrawPopUp"));
        Do("wait 0.7");
        Assert.False(Shown("Canvas/Table/DrawPopUp"));
        // A cardDeal false push closes the popup straight away, even right after a new turn.
        Do("push CardDealTurn {'cardDeal':true,'dealPlayers':['amy'],'drawStatus':[true],'holdStatus':[true]}",
            "push CardDealTurn {'cardDeal':false,'dealPlayers':[],'drawStatus':[],'holdStatus':[]}", "wait 0.1");
        Assert.False(Shown("Canvas/Table/DrawPopUp"));
    }

    [Fact]
    public void CardsAreDealtFaceDownThenRevealed()
    {
        Seated();
        // bob's '-1,-1,' gives two backs, Back0 and Back1, and no Back2. After the deal, each back
        // sits at its seat's slot. The popup's last card is amy's own second card, card17.
        Do("push CardDistribution {'cards':['-1,-1,','5,17,','-1,-1,'],'playerNames':['bob','amy','cat'],'roomName':'T1'}", "wait 1.1");
        Assert.True(Shown(Seats + "Seat0/CardBacks/Back1"));
        Assert.False(Shown(Seats + "Seat0/CardBacks/Back2"));
        Assert.Equal(Play.Find(Seats + "Seat1/CardSlots/Slot1").transform.position, Play.Find(Seats + "Seat1/CardBacks/Back1").transform.position);
        Assert.Equal("card17", Deal.lastCard.sprite.name);
        // PlayerCards turns amy's backs into faces and leaves bob face down.
        Do("push PlayerCards {'cards':['-1,-1,','5,17,','-1,-1,'],'playerNames':['bob','amy','cat'],'roomName':'T1'}", "wait 1.1");
        Assert.Equal("card17", Sprite(Seats + "Seat1/Cards/Card1"));
        Assert.False(Shown(Seats + "Seat1/CardBacks/Back0"));
        Assert.True(Shown(Seats + "Seat0/CardBacks/Back0"));
        // PlayerOpenCards opens bob's cards from an int array and shows his type.
        // PlayerAutoDrawCard gives cat a third card, card4.
        Do("push PlayerOpenCards {'playersName':'bob','cards':[10,11],'roomName':'T1','cardType':'Shan'}",
            "push PlayerAutoDrawCard {'drawCardPlayer':'cat','cards':'2,3,4','roomName':'T1'}", "wait 1.1");
        Assert.Equal("card11", Sprite(Seats + "Seat0/Cards/Card1"));
        Assert.Equal("Shan", Play.Text(Seats + "Seat0/Bubble/Text"));
        Assert.Equal("card4", Sprite(Seats + "Seat2/Cards/Card2"));
    }

    [Fact]
    public void WinnerMovesCoinsThroughTheBankerAndRestartClearsTheRound()
    {
        Seated();
        // BankerInfo shows the pot in the banker seat's bet label.
        Do("push BankerInfo {'bankerName':'bob','bankerPot':500}", "wait 0.1");
        Assert.Equal("500", Play.Text(Seats + "Seat0/Bet/Text"));
        Do("push PlayerBet {'bet':50,'placedBy':1,'placedByName':'amy','playersName':['bob','amy','cat',''],'playersAmount':[900,250,700,0],'playerBets':[500,50,0,0]}",
            "push Winner {'roomName':'T1','winner':['cat'],'playerName':['amy','cat'],'winLoss':['loss','win'],'scores':[8,9],'playerCards':['5,17,30','2,3,4'],'bankerPot':520,'payoutValue':[2],'winnerName':['cat'],'winAmount':[30],'winLossAmount':[50,30]}", "wait 0.1");
        // The payout badge and the loss header appear at once, with the text LOOSE.
        Assert.Equal("2X", Play.Text(Seats + "Seat2/Payout/Badge/Text"));
        Assert.Equal("LOOSE", Play.Text(Seats + "Seat1/Header/Text"));
        Do("wait 2");
        // After 2 s the banker label holds 550, which is the 500 pot plus amy's lost 50, and amy's
        // bet is gone.
        Assert.Equal("550", Play.Text(Seats + "Seat0/Bet/Text"));
        Assert.False(Shown(Seats + "Seat1/Bet"));
        Assert.Equal("WIN", Play.Text(Seats + "Seat2/Header/Text"));
        Do("wait 2.1");
        // After a further 2.1 s the label shows the pushed bankerPot of 520, the 550 less cat's 30
        // win. Winner markers and per-seat scores follow the playerName and scores arrays.
        Assert.Equal("520", Play.Text(Seats + "Seat0/Bet/Text"));
        Assert.True(Shown(Seats + "Seat2/Winner"));
        Assert.Equal("9", Play.Text(Seats + "Seat2/Score"));
        Assert.Equal("8", Play.Text(Seats + "Seat1/Score"));

        // UpdateAmountOfUser sets cat's amount by name. BankerWarning shows its count over the
        // banker's seat.
        Do("push UpdateAmountOfUser {'playersName':['cat'],'playersAmount':[760],'bankerPot':520}",
            "push BankerWarning {'bankerWarning':2,'bankerName':'bob'}", "wait 0.1");
        Assert.Equal("760", Play.Text(Seats + "Seat2/Amount"));
        Assert.Equal("2 Warning", Play.Text(Seats + "Seat0/Bubble/Text"));
        // GameRestarted clears winner markers, payouts and cards, and shows the banker's bet label
        // again.
        Do("push GameRestarted {}", "wait 0.1");
        Assert.False(Shown(Seats + "Seat2/Winner"));
        Assert.False(Shown(Seats + "Seat2/Payout"));
        Assert.False(Shown(Seats + "Seat2/Cards/Card0"));
        Assert.True(Shown(Seats + "Seat0/Bet"));
    }

    [Fact]
    public void WinnerReachesAWatcherWhoJoinedWithNoOpenCards()
    {
        // amy only watches and no cards were opened, yet after 4.2 s the Winner push still marks
        // cat and shows the score. The banker marker from Info stays.
        Table();
        Do("push Winner {'roomName':'T1','winner':['cat'],'playerName':['cat'],'winLoss':['win'],'scores':[9],'playerCards':['2,3,4'],'bankerPot':470,'payoutValue':[2],'winnerName':['cat'],'winAmount':[30],'winLossAmount':[30]}", "wait 4.2");
        Assert.True(Shown(Seats + "Seat0/Banker"));
        Assert.Equal("9", Play.Text(Seats + "Seat2/Score"));
        Assert.True(Shown(Seats + "Seat2/Winner"));
    }

    [Fact]
    public void ChatShowsEachMessageOverItsSendersSeat()
    {
        Seated();
        // Sending chat shows the message over amy's own seat and empties the input.
        Do("type Canvas/Table/Chat/Message hello all", "click Canvas/Table/Chat/Send", "wait 0.1");
        Assert.Equal("hello all", Play.Text(Seats + "Seat1/Bubble/Text"));
        Assert.Equal("", Play.Find("Canvas/Table/Chat/Message").GetComponent<InputField>().text);
        // A second client logs in as cat and joins T1 on the test server. It sends a public
        // message, which appears over cat's seat 2 and hides about 2 s later.
        Sfs2X.SmartFox cat = new Sfs2X.SmartFox();
        cat.Connect("127.0.0.1", SFS.Port);
        cat.ProcessEvents();
        cat.Login("cat", "", GameStatics.GameZone);
        cat.JoinRoom("T1");
        cat.ProcessEvents();
        cat.SendPublicMessage("hi amy", cat.LastJoinedRoom);
        Do("wait 0.1");
        Assert.Equal("hi amy", Play.Text(Seats + "Seat2/Bubble/Text"));
        Do("wait 2");
        Assert.False(Shown(Seats + "Seat2/Bubble"));
    }

    [Fact]
    public void EachExitLeavesTheTableAsTheCodeHasIt()
    {
        Table();
        // Leave sends UserLeavesRoom and returns to the lobby.
        Do("click Canvas/Table/Leave", "wait 0.1");
        Assert.NotNull(Sent("UserLeavesRoom"));
        Assert.Equal("ShanLobby", Player.activeScene);
        // Leaving through Back and the exit popup also returns to the lobby, but it sends no
        // UserLeavesRoom, so the request stays single.
        Do("wait 0.2", "reply TableList {'tableName':['T1'],'maxPlayers':[4],'players':[2],'tableStatus':['Waiting']}", "wait 0.1",
            "click Canvas/Lobby/Tables/T1/Join", "wait 0.3", "click Canvas/Table/Back", "click Canvas/ExitPopUp/Yes", "wait 0.1");
        Assert.Equal("ShanLobby", Player.activeScene);
        Assert.Single(GameServer.Requests, r => r.Cmd == "UserLeavesRoom");
        // DisconnectLogin sends the user to the Login scene and shows the pushed message.
        Do("wait 0.2", "push DisconnectLogin {'message':'Signed in elsewhere'}", "wait 0.1");
        Assert.Equal("Login", Player.activeScene);
        Assert.Equal("Signed in elsewhere", Play.Text("Canvas/Alert"));
        Play.LobbyLogin();
        // After a normal login, dropping the connection in the Shan lobby shows the
        // connection-lost panel.
        Do("click Canvas/Games/ShanLobby", "wait 6", "drop", "wait 0.1");
        Assert.True(Shown("Canvas/ConnectionLost"));
    }

    [Fact]
    public void LostConnectionAtTheTableRetriesIntoTheSameTable()
    {
        Table();
        // A drop at the table shows the connection-lost panel. Retry reconnects within 4.5 s to
        // the same zone and room and clears the overlay.
        Do("drop", "wait 0.1");
        Assert.True(Shown("Canvas/ConnectionLost"));
        Do("click Canvas/ConnectionLost/Retry", "wait 4.5");
        Assert.False(Shown("Canvas/ConnectionLost"));
        Assert.Equal("Shaan_Game", SFS.currentZone);
        Assert.Equal("T1", SFS.currentRoom.Name);
        Assert.False(Shown("Canvas/Loading/Overlay"));
    }

    [Fact]
    public void LobbyReconnectsAfterAnOutageAndItsClockStops()
    {
        Lobby();
        // The google web line is answered offline and the connection is dropped. About 4 s later
        // the lost panel and the Reconnecting message are shown.
        Do("reply TableList {'tableName':[],'maxPlayers':[],'players':[],'tableStatus':[]}", "wait 4", "web google !offline", "drop", "wait 4.1");
        Assert.True(Shown("Canvas/ConnectionLost"));
        Assert.Equal("Reconnecting..", Play.Text("Canvas/Loading/Overlay/Message"));
        // Within 25 s the lobby rejoins its room. A further 120 s passes without a give-up popup
        // or a scene change, so the reconnect timer stopped.
        Do("wait 25");
        Assert.Equal("Lobby", SFS.currentRoom.Name);
        Assert.False(Shown("Canvas/Loading/Overlay"));
        Do("wait 120");
        Assert.Equal("ShanLobby", Player.activeScene);
        Assert.False(Shown("Canvas/MessagePopUp"));
    }

    [Fact]
    public void LobbyRejoinsAfterADropThatFollowsAnOutageItOutlived()
    {
        Lobby();
        // The drop comes 14 s into the outage, and the lobby still rejoins within 20 s.
        Do("reply TableList {'tableName':[],'maxPlayers':[],'players':[],'tableStatus':[]}", "wait 4", "web google !offline", "wait 14", "drop", "wait 20");
        Assert.Equal("Lobby", SFS.currentRoom.Name);
        Assert.False(Shown("Canvas/Loading/Overlay"));
    }

    [Fact]
    public void LobbyReconnectionGivesUpAfterTwoMinutesAndAFailedRejoinGoesToLogin()
    {
        Lobby();
        Do("wait 4", "web google !offline", "drop");
        // Twelve refused connects, then 133 s, end in the give-up message, and 2.1 s later the
        // Login scene.
        for (int i = 0; i < 12; i++) Do("fail connect refused");
        Do("wait 133");
        Assert.Equal("Unable to reconnect!!", Play.Text("Canvas/MessagePopUp/Message"));
        Do("wait 2.1");
        Assert.Equal("Login", Player.activeScene);

        Lobby();
        // A reconnect whose room join fails goes to Login within 25 s, without waiting for the
        // give-up time.
        Do("wait 4", "web google !offline", "drop", "fail join gone", "wait 25");
        Assert.Equal("Login", Player.activeScene);
    }

    [Fact]
    public void PushesForAnotherTableAreDroppedAndGameAndPlayersInfoFillsSeats()
    {
        Seated();
        // Each push names room T9, not T1, so none of them changes the table. There are no card
        // backs, no seat 3, no payout, and the session stays S2.
        Do("push CardDistribution {'cards':['1,2,'],'playerNames':['amy'],'roomName':'T9'}",
            "push PlayersInfo {'roomName':'T9','status':true,'gameRestarted':false,'cardDistributed':false,'playersName':['','','','dan'],'playerType':[false,false,false,true],'playersID':[0,0,0,4],'playersAmount':[0,0,0,400],'playersAvtar':['','','','3'],'resevedSeats':[],'reservedSeatsUsers':[],'playerBets':[0,0,0,0],'sessionId':'X'}",
            "push Winner {'roomName':'T9','winner':['amy'],'playerName':['amy'],'winLoss':['win'],'scores':[9],'playerCards':['1,2,3'],'bankerPot':0,'payoutValue':[3],'winnerName':['amy'],'winAmount':[10],'winLossAmount':[10]}", "wait 1.1");
        Assert.False(Shown(Seats + "Seat1/CardBacks/Back0"));
        Assert.False(Shown(Seats + "Seat3"));
        Assert.False(Shown(Seats + "Seat1/Payout"));
        Assert.Equal("S2", Play.Text("Canvas/Table/Session"));
        // GameAndPlayersInfo for T1 fills the empty seat 3 with dan's name and amount and sets
        // session S3.
        Do("push GameAndPlayersInfo {'status':true,'playersName':['bob','amy','cat','dan'],'playersID':[2,1,3,4],'playerType':[true,true,true,true],'playersAvtar':['1','0','2','3'],'sessionId':'S3','roomName':'T1','tableName':'T1','playerBets':[500,0,0,0],'playersAmount':[900,300,700,400],'cardDistributed':false}", "wait 0.1");
        Assert.Equal("dan", Play.Text(Seats + "Seat3/Name"));
        Assert.Equal("400", Play.Text(Seats + "Seat3/Amount"));
        Assert.Equal("S3", Play.Text("Canvas/Table/Session"));
    }
}
