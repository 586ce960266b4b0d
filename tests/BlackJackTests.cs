/*
 * Drives the BlackJack table scene through scripted clicks, server replies and server pushes, then
 * checks screen texts, card sprites, chip counts and the requests the client sent. Table logs in,
 * joins room table1 and loads the scene, so every test calls it, directly or through PlayRound,
 * before Bet or Deal. Bet puts chips on spots, and Deal scripts the PlayerDeal reply and the card
 * pushes. Hit, Stand and Flags build reply JSON whose keys are spelled from a spot ordinal such as
 * "first" or "third". NoErrors reads only log lines written after Table stored logStart, and Sent
 * and Shown come in through the static import of Play.
 */
using System.Linq;
using BlackJack;
using Server;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

/// <summary>The BlackJack table, reached as the member login leaves the player: in the BlackJack zone, at a table.</summary>
public class BlackJackTests
{
    /// <summary>
    /// The PlayerDeal reply Deal scripts for every deal: balance 850, with hit, stand and double
    /// allowed and split not. Assertions of 850 on the balance, or of a shown Double button after
    /// dealing, rest on these values.
    /// </summary>
    const string Deal1 = "reply PlayerDeal {\"message\":\"ok\",\"currentAmt\":850,\"status\":true,\"isHitAllowed\":true,\"isSplit\":false,\"isStand\":true,\"isDouble\":true}";
    /// <summary>
    /// Count of Debug.lines once Table has waited out startup; NoErrors skips everything before it,
    /// so startup log lines never fail a check.
    /// </summary>
    static int logStart;

    static void Table(double balance = 1000)
    {
        Play.Start("blackjack");
        Play.Do("wait 0.6");
        logStart = Debug.lines.Count;
        // Static fields keep their values between tests in one process, so a balance that a double
        // or split test set by hand is put back to 0 here.
        BlackJackStatics.real_money = 0;
        UserStatics.username.Value = "ann";
        UserStatics.userId.Value = 7;
        UserStatics.realMoney.Value = balance;
        UserStatics.isFirstUser = 0;
        // JoinRoom runs in the callback passed to Login, so the table room is joined only after
        // the login answers; the 0.2 s wait that follows gives both time.
        SFS.Login("ann", "", GameStatics.BlackJackZone, () => SFS.JoinRoom("table1", null, null), null);
        // The GetUserDetails reply is scripted before the scene loads, since the scene sends that
        // request on entering. Table(1234.5) builds {"real_money":1234.5}, which the table shows
        // as "1,234.5".
        Play.Do("wait 0.2", "reply GetUserDetails {\"real_money\":" + balance + "}");
        SceneManager.LoadScene("BlackJack");
        Play.Do("wait 0.1");
    }

    /// <summary>
    /// Selects a chip once and then clicks each listed spot, waiting 0.4 s after each. A spot
    /// listed twice gets two chips, so Bet("50", 2, 2) leaves $100 and two chip objects on spot 2.
    /// </summary>
    static void Bet(string chip, params int[] spots)
    {
        Play.Do("click Canvas/Chips/" + chip);
        foreach (int spot in spots) Play.Do("click Canvas/Spot" + spot + "/Bet", "wait 0.4");
    }

    /// <summary>Deals with a bet on each spot given; cards[i] is spot i+1's "a,b" (or "-1,-1"), points its total.</summary>
    static void Deal(string[] cards, string[] points, string pushes = "")
    {
        // Deal1 is scripted ahead of the Deal click so the PlayerDeal request that the click sends
        // finds its reply; the extra pushes then go out before the dealer and player card pushes.
        Play.Do(Deal1, "click Canvas/Buttons/Deal", "wait 0.2");
        // Splitting on newlines and dropping empty pieces means the default "" sends no extra
        // push, and several pushes can be passed in one string.
        foreach (string push in pushes.Split('\n').Where(p => p.Length > 0)) Play.Do("push " + push);
        // The dealer push never changes: "10,0" and "5,0" with value 10, shown as card10 and a
        // cardback. Each cards entry is quoted into playerCards, and points[0..2] fill the three
        // slot points, so points needs three entries or indexing throws. A "-1,-1" spot gets no
        // cards, and a "0" point shows as an empty value.
        Play.Do("push DealerCardDistribution {\"dealerCard\":[\"10,0\",\"5,0\"],\"dealerHandValue\":10}",
            "push CardDistribution {\"playerCards\":[" + string.Join(",", cards.Select(c => "\"" + c + "\"")) + "],\"slotFirstCardPoint\":\"" + points[0] +
            "\",\"slotSecondCardPoint\":\"" + points[1] + "\",\"slotThirdCardPoint\":\"" + points[2] + "\"}", "wait 4.5");
    }

    /// <summary>
    /// Returns the sprite names of the Image on each direct child of path, in child order.
    /// Enumerating a Transform yields only its children, and a child with no Image throws on
    /// .sprite.
    /// </summary>
    static string[] Cards(string path) => Play.Find(path).transform.Cast<Transform>().Select(c => c.GetComponent<UnityEngine.UI.Image>().sprite.name).ToArray();
    static void NoErrors()
    {
        // Only lines from this test's Table call onward that start with "exception" or "error"
        // count. They are joined into the failure message so that a failure shows them.
        string[] errors = Debug.lines.Skip(logStart).Where(l => l.StartsWith("exception") || l.StartsWith("error")).ToArray();
        Assert.True(errors.Length == 0, string.Join("\n", errors));
    }

    /// <summary>
    /// Builds a one-hand PlayerHit reply: Hit("first", "3,4,5", "17", false) yields
    /// firstSlotHitCard ["3,4,5"], slotFirstCardPoint ["17"] and isBustonFirstSlot [false]. Flags
    /// then adds hit and stand allowed, with split and double refused. Pass hit false together with
    /// a bust so that the reply refuses further hits.
    /// </summary>
    static string Hit(string ord, string cards, string point, bool bust, bool hit = true) =>
        "reply PlayerHit {\"" + ord + "SlotHitCard\":[\"" + cards + "\"],\"slot" + Up(ord) + "CardPoint\":[\"" + point + "\"],\"isBuston" + Up(ord) + "Slot\":[" +
        (bust ? "true" : "false") + "]" + Flags(ord, hit) + "}";

    /// <summary>
    /// Upper-cases only the first character, turning "second" into "Second"; an empty ord throws on
    /// ord[0].
    /// </summary>
    static string Up(string ord) => char.ToUpper(ord[0]) + ord.Substring(1);

    /// <summary>
    /// Each total is quoted into the ordinal's SlotTotalPoint array, one per hand, so a split spot
    /// passes two, as in Stand("first", "11", "18"). Hand values and winnings are all 0, and
    /// dbResult is true.
    /// </summary>
    static string Stand(string ord, params string[] totals) => "reply PlayerStand {\"" + ord + "SlotTotalPoint\":[" + string.Join(",", totals.Select(t => "\"" + t + "\"")) +
        "],\"slot1handValue\":0,\"slot2handValue\":0,\"slot3handValue\":0,\"message\":\"\",\"dbResult\":true,\"slot1winningAmt\":0,\"slot2winningAmt\":0,\"slot3winningAmt\":0}";

    /// <summary>The allowed-action flags of a hit or double reply: hit as given, stand yes, split and double no.</summary>
    static string Flags(string ord, bool hit) => ",\"isHiton" + Up(ord) + "Slot\":[" + (hit ? "true" : "false") + "],\"isStandon" + Up(ord) + "Slot\":[true],\"is" +
        Up(ord) + "SplitAllowed\":[false],\"is" + Up(ord) + "DoubleAllowed\":[false]";

    [Fact]
    public void BalanceShowsOnEntering()
    {
        Table(1234.5);
        Assert.Equal(1, Sent("GetUserDetails").GetInt("pclient_id"));
        Assert.Equal("table1", GameServer.Requests.Last(r => r.Cmd == "GetUserDetails").Room.Name);
        // The 1234.5 from the reply comes back with a thousands separator and no padding zeros.
        Assert.Equal("1,234.5", Play.Text("Canvas/Balance"));
        NoErrors();
    }

    [Fact]
    public void ChipsOnSpotsChangeTotalsAndBalanceAndAChipAboveTheBalanceIsRefused()
    {
        // With 300, the bets are 100 on spot 1, two 50 chips on spot 2 and 20 on spot 3. They
        // total 220, leaving 80, and spot 2 shows $100.
        Table(300);
        Bet("100", 1);
        Bet("50", 2, 2);
        Bet("20", 3);
        Assert.Equal(new[] { "$100", "$100", "$20" }, new[] { 1, 2, 3 }.Select(i => Play.Text("Canvas/Spot" + i + "/Total")));
        Assert.Equal("80", Play.Text("Canvas/Balance"));
        Assert.Equal("220", Play.Text("Canvas/TotalBet"));
        Assert.Equal(2, Play.Find("Canvas/Spot2/Bet").transform.childCount);
        Assert.True(Shown("Canvas/Buttons/Deal") && Shown("Canvas/Buttons/ClearAll"));
        // Another $100 chip is above the 80 left, so spot 1 and the balance stay as they were, and
        // the InsufficientAmount panel stays up until Ok.
        Bet("100", 1);
        Assert.True(Shown("Canvas/InsufficientAmount"));
        Assert.Equal("$100", Play.Text("Canvas/Spot1/Total"));
        Assert.Equal("80", Play.Text("Canvas/Balance"));
        Play.Do("click Canvas/InsufficientAmount/Ok");
        Assert.False(Shown("Canvas/InsufficientAmount"));
        NoErrors();
    }

    [Fact]
    public void ClearTakesBackTheLastSpotAndClearAllTakesBackEverything()
    {
        Table();
        Bet("50", 1, 3);
        Bet("20", 2);
        // Clear takes back only the last bet placed, the $20 on spot 2: 1000 − 100 − 20 = 880
        // rises to 900, while spots 1 and 3 keep their $50.
        Play.Do("click Canvas/Buttons/Clear");
        Assert.Equal("", Play.Text("Canvas/Spot2/Total"));
        Assert.Equal("900", Play.Text("Canvas/Balance"));
        Assert.Equal(0, Play.Find("Canvas/Spot2/Bet").transform.childCount);
        // ClearAll returns the remaining 100, and with no bet left Deal is hidden.
        Play.Do("click Canvas/Buttons/ClearAll", "wait 0.1");
        Assert.Equal("1,000", Play.Text("Canvas/Balance"));
        Assert.All(new[] { 1, 3 }, i => Assert.Equal("", Play.Text("Canvas/Spot" + i + "/Total")));
        Assert.False(Shown("Canvas/Buttons/Deal"));
        NoErrors();
    }

    [Fact]
    public void DealSendsTheSpotBetsAndThePushesPutCardsAndValuesOnScreen()
    {
        Table();
        Bet("50", 1);
        Bet("100", 3);
        Deal(new[] { "3,4", "-1,-1", "20,22" }, new[] { "12", "0", "15" });
        SFSObject deal = Sent("PlayerDeal");
        // Each slot bet is sent as a double, and an unbet spot as 0; userId 7 is the one Table
        // stored.
        Assert.Equal(new[] { 50.0, 0, 100 }, new[] { "slot1DealBet", "slot2DealBet", "slot3DealBet" }.Select(deal.GetDouble));
        Assert.Equal(7, deal.GetInt("userId"));
        Assert.Equal(new[] { "card3", "card4" }, Cards("Canvas/Spot1/CardFrame/Cards"));
        Assert.Equal(new[] { "card20", "card22" }, Cards("Canvas/Spot3/CardFrame/Cards"));
        Assert.Empty(Cards("Canvas/Spot2/CardFrame/Cards"));
        Assert.Equal(new[] { "card10", "cardback" }, Cards("Canvas/Dealer"));
        // A spot dealt "-1,-1" with point "0" shows an empty value; the 850 on the balance is
        // Deal1's currentAmt.
        Assert.Equal(new[] { "12", "", "15" }, new[] { 1, 2, 3 }.Select(i => Play.Text("Canvas/Spot" + i + "/Value")));
        Assert.Equal("10", Play.Text("Canvas/DealerValue/Text"));
        Assert.Equal("850", Play.Text("Canvas/Balance"));
        Assert.True(Shown("Canvas/Buttons/Hit") && Shown("Canvas/Buttons/Stand") && Shown("Canvas/Buttons/Double"));
        // The turn pointer starts on spot 1, the first spot with a bet.
        Assert.Equal("turn", Play.Find("Canvas/Spot1/TurnPointer").GetComponent<UnityEngine.UI.Image>().sprite.name);
        NoErrors();
    }

    [Fact]
    public void HitAt17AsksFirstAndABustMovesTheTurnToTheNextSpot()
    {
        Table();
        Bet("50", 1, 2);
        Deal(new[] { "3,4", "9,9", "-1,-1" }, new[] { "12", "18", "0" });
        Play.Do(Hit("first", "3,4,5", "17", false), "click Canvas/Buttons/Hit", "wait 1");
        // An unsplit hand is sent with slotIndex 0 next to its 1-based slotNumber.
        Assert.Equal(1, Sent("PlayerHit").GetInt("slotNumber"));
        Assert.Equal(0, Sent("PlayerHit").GetInt("slotIndex"));
        Assert.Equal("card5", Cards("Canvas/Spot1/CardFrame/Cards").Last());
        Assert.Equal("17", Play.Text("Canvas/Spot1/Value"));
        // Flags refuses double in the hit reply, so Double is hidden after the first hit.
        Assert.False(Shown("Canvas/Buttons/Double"));
        // At 17 a further Hit is not sent. It opens Hit17Panel showing the spot's value, and the
        // request count stays at one.
        Play.Do("click Canvas/Buttons/Hit");
        Assert.Equal("17", Play.Text("Canvas/Hit17Panel/Number"));
        Assert.Single(GameServer.Requests, r => r.Cmd == "PlayerHit");
        // Yes sends the hit. The scripted bust to 26, with hit refused, marks spot 1 Bust and
        // passes the turn to spot 2, whose 18 also brings up the panel.
        Play.Do(Hit("first", "3,4,5,9", "26", true, false), "click Canvas/Hit17Panel/Yes", "wait 1");
        Assert.Equal(2, GameServer.Requests.Count(r => r.Cmd == "PlayerHit"));
        Assert.True(Shown("Canvas/Spot1/Bust"));
        Assert.False(Shown("Canvas/Hit17Panel"));
        Assert.Equal("turn", Play.Find("Canvas/Spot2/TurnPointer").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Play.Do("click Canvas/Buttons/Hit");
        Assert.Equal("18", Play.Text("Canvas/Hit17Panel/Number"));
        // No closes the question without a request, leaving two PlayerHit requests in all.
        Play.Do("click Canvas/Hit17Panel/No");
        Assert.Equal(2, GameServer.Requests.Count(r => r.Cmd == "PlayerHit"));
        NoErrors();
    }

    [Fact]
    public void StandSendsTheSpotAndTheLastStandEndsThePlayersTurn()
    {
        Table();
        Bet("50", 2, 3);
        // Spot 1 has no bet, so the turn starts on spot 2. Standing there moves it to spot 3, and
        // the stand on the last bet spot hides Hit, Stand and Double.
        Deal(new[] { "-1,-1", "9,9", "10,7" }, new[] { "0", "18", "17" });
        Play.Do(Stand("second", "18"), "click Canvas/Buttons/Stand", "wait 0.2");
        Assert.Equal(2, Sent("PlayerStand").GetInt("slotNumber"));
        Assert.Equal("turn", Play.Find("Canvas/Spot3/TurnPointer").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Play.Do(Stand("third", "17"), "click Canvas/Buttons/Stand", "wait 0.2");
        Assert.Equal(3, Sent("PlayerStand").GetInt("slotNumber"));
        Assert.False(Shown("Canvas/Buttons/Hit") || Shown("Canvas/Buttons/Stand") || Shown("Canvas/Buttons/Double"));
        NoErrors();
    }

    [Fact]
    public void DoubleChecksTheBalanceThenDoublesTheBetWithOneCard()
    {
        // Balance 150 less the 100 bet on spot 3 leaves 50, while a double needs another 100.
        Table(150);
        Bet("100", 3);
        Deal(new[] { "-1,-1", "-1,-1", "6,5" }, new[] { "0", "0", "11" });
        // The funds check reads BlackJackStatics.real_money, so it is set by hand. 50 is short of
        // the 100 a double adds, so no doubleBet is sent.
        BlackJackStatics.real_money = 50;
        Play.Do("click Canvas/Buttons/Double");
        Assert.True(Shown("Canvas/InsufficientAmount"));
        Assert.DoesNotContain(GameServer.Requests, r => r.Cmd == "doubleBet");
        Play.Do("click Canvas/InsufficientAmount/Ok");
        BlackJackStatics.real_money = 100;
        // The doubleBet reply brings a third card to 21, a 200 bet and updatedAmt 0. The Stand
        // reply is scripted too, since the doubled spot goes on to send PlayerStand for slot 3.
        Play.Do("reply doubleBet {\"updatedAmt\":0,\"slotThirdCardPoint\":[\"21\"],\"thirdSlotDoubleBet\":[200],\"thirdSlotDoubleCard\":[\"6,5,10\"],\"isBustonThirdSlot\":[false]" +
            Flags("third", false) + "}", Stand("third", "21"), "click Canvas/Buttons/Double", "wait 1");
        Assert.Equal(3, Sent("doubleBet").GetInt("slotNumber"));
        Assert.Equal(new[] { "card6", "card5", "card10" }, Cards("Canvas/Spot3/CardFrame/Cards"));
        Assert.Equal("$200", Play.Text("Canvas/Spot3/Total"));
        Assert.Equal("0", Play.Text("Canvas/Balance"));
        // Doubling adds a second chip to spot 3's bet.
        Assert.Equal(2, Play.Find("Canvas/Spot3/Bet").transform.childCount);
        Assert.Equal(3, Sent("PlayerStand").GetInt("slotNumber"));
        NoErrors();
    }

    [Fact]
    public void SplitChecksTheBalanceThenDealsTwoHandsThatArePlayedInTurn()
    {
        Table(100);
        Bet("50", 1);
        // SplitCardAuto marks spot 1's pair of 8s as splittable; with Table(100) and 50 bet, a
        // split needs another 50.
        Deal(new[] { "8,8", "-1,-1", "-1,-1" }, new[] { "16", "0", "0" },
            "SplitCardAuto {\"splitCardOnFirstSlot\":[true],\"splitCardOnSecondSlot\":[false],\"splitCardOnThirdSlot\":[false]}");
        // 40 in real_money is short of the 50 a split adds, so InsufficientAmountSplit opens and
        // no SplitCard is sent.
        BlackJackStatics.real_money = 40;
        Play.Do("click Canvas/Buttons/Split");
        Assert.True(Shown("Canvas/InsufficientAmountSplit"));
        Assert.DoesNotContain(GameServer.Requests, r => r.Cmd == "SplitCard");
        Play.Do("click Canvas/InsufficientAmountSplit/Ok");
        BlackJackStatics.real_money = 50;
        // The reply splits spot 1 into "8,3" (11) at index 0 and "8,10" (18) at index 1, and the
        // spot total doubles to $100.
        Play.Do("reply SplitCard {\"updatedAmt\":0,\"cardsIndex\":[0,1],\"firstSlotSplitCards\":[\"8,3\",\"8,10\"],\"firstSlotSplitPoints\":[\"11\",\"18\"]}",
            "click Canvas/Buttons/Split", "wait 5");
        Assert.Equal(1, Sent("SplitCard").GetInt("slotNumber"));
        Assert.Equal("$100", Play.Text("Canvas/Spot1/Total"));
        Transform hands = Play.Find("Canvas/Spot1/SplitHands").transform;
        // The hands sit in reverse order under SplitHands: child 0 holds index 1 ("8,10", 18), and
        // child 1 holds index 0 (11). Each hand's first child is its Hand, with the cards at child
        // 0 and the value text at child 1.
        Assert.Equal(new[] { "card8", "card10" }, Cards("Canvas/Spot1/SplitHands/SplitHand(Clone)/Hand/Cards"));
        Assert.Equal(new[] { "18", "11" }, new[] { 0, 1 }.Select(i => hands.GetChild(i).GetChild(0).GetChild(1).GetComponentInChildren<UnityEngine.UI.Text>().text));
        // The first Stand is sent with slotIndex 1, so index 1 is played before index 0.
        Play.Do(Stand("first", "11", "18"), "click Canvas/Buttons/Stand", "wait 0.2");
        Assert.Equal(1, Sent("PlayerStand").GetInt("slotIndex"));
        // The hit gives index 0 a 10, reaching 21, and its card shows as the third card of child
        // 1. The scripted Stand answers the stand the client then sends with slotIndex 0.
        Play.Do("reply PlayerHit {\"firstSlotHitCard\":[\"8,3,10\",\"8,10\"],\"slotFirstCardPoint\":[\"21\",\"18\"],\"isBustonFirstSlot\":[false,false]," +
            "\"isHitonFirstSlot\":[true,false],\"isStandonFirstSlot\":[true,true],\"isFirstSplitAllowed\":[false,false],\"isFirstDoubleAllowed\":[false,false]}",
            Stand("first", "21", "18"), "click Canvas/Buttons/Hit", "wait 1");
        Assert.Equal(0, Sent("PlayerHit").GetInt("slotIndex"));
        Assert.Equal("card10", hands.GetChild(1).GetChild(0).GetChild(0).GetChild(2).GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.Equal(0, Sent("PlayerStand").GetInt("slotIndex"));
        NoErrors();
    }

    [Fact]
    public void InsuranceIsAskedSpotBySpotAndSentWithTheAnswers()
    {
        Table();
        Bet("50", 1, 3);
        // InsuranceAuto offers 25 on spots 1 and 3; the offer moves spot by spot, starting at spot
        // 1.
        Deal(new[] { "3,4", "-1,-1", "20,22" }, new[] { "12", "0", "15" }, "InsuranceAuto {\"insurance\":true,\"insuranceBets\":[25,0,25]}");
        Assert.True(Shown("Canvas/Spot1/InsuranceOffer") && Shown("Canvas/Buttons/InsuranceYes"));
        Play.Do("click Canvas/Buttons/InsuranceYes");
        Assert.Equal("25", Play.Text("Canvas/Spot1/Insurance/InsuranceChip(Clone)/Text"));
        // Yes puts a 25 chip on spot 1 and takes it from Deal1's 850, leaving 825.
        Assert.Equal("825", Play.Text("Canvas/Balance"));
        Assert.True(Shown("Canvas/Spot3/InsuranceOffer"));
        Play.Do("reply Insurance {\"updatedAmt\":875,\"isHitAllowed\":[true],\"isStand\":[true],\"isSplit\":[false],\"isDouble\":[false]}", "click Canvas/Buttons/InsuranceNo", "wait 0.2");
        SFSObject sent = Sent("Insurance");
        Assert.False(sent.GetBool("isInsurancetoAll"));
        // All answers go in one Insurance request: spot 1 yes and spot 3 no. Spot 2, with no bet,
        // is sent as false with slot number 0.
        Assert.Equal(new[] { true, false, false }, sent.GetBoolArray("insuranceAllowed"));
        Assert.Equal(new[] { 1, 0, 3 }, sent.GetIntArray("slotNumber"));
        Assert.False(Shown("Canvas/Buttons/InsuranceYes") || Shown("Canvas/Spot3/InsuranceOffer"));
        // The Insurance reply's flags decide the buttons: hit allowed shows Hit, and double
        // refused hides Double.
        Assert.True(Shown("Canvas/Buttons/Hit") && !Shown("Canvas/Buttons/Double"));
        NoErrors();
    }

    [Fact]
    public void EvenMoneyIsOfferedForABlackJackAndSentWithTheAnswers()
    {
        Table();
        Bet("50", 1, 2);
        // Spots 1 and 2 hold blackjacks. PlayerBlackJack marks them, so spot 1's value reads "BJ",
        // and EvenMoneyAuto offers even money on both, one spot at a time.
        Deal(new[] { "0,12", "0,11", "-1,-1" }, new[] { "21", "21", "0" }, "InsuranceAuto {\"insurance\":false,\"insuranceBets\":[25,25,0]}\n" +
            "EvenMoneyAuto {\"firstSlotEvenMoneyStatus\":[true],\"secondSlotEvenMonyStatus\":[true],\"thirdSlotEvenMoneyStatus\":[false]}\n" +
            "PlayerBlackJack {\"blackJackOnFirstSlot\":[true],\"blackJackOnSecondSlot\":[true],\"blackJackOnThirdSlot\":[false]}");
        Assert.Equal("BJ", Play.Text("Canvas/Spot1/Value"));
        Assert.True(Shown("Canvas/Spot1/EvenMoneyOffer") && !Shown("Canvas/Spot2/EvenMoneyOffer"));
        Play.Do("click Canvas/Buttons/EvenMoneyYes");
        Assert.True(Shown("Canvas/Spot2/EvenMoneyOffer"));
        Play.Do("reply EvenMoney {}", "click Canvas/Buttons/EvenMoneyNo", "wait 0.2");
        // The answers go together in one EvenMoney request: spot 1 yes, spot 2 no, and spot 3
        // false.
        Assert.Equal(new[] { true, false, false }, Sent("EvenMoney").GetBoolArray("evenMoneyStatus"));
        Assert.Equal("825", Play.Text("Canvas/Balance"));
        Assert.False(Shown("Canvas/Buttons/EvenMoneyYes"));
        NoErrors();
    }

    /// <summary>
    /// The round-end push shared by both round tests: spot 1 wins 100, spots 2 and 3 do not, and
    /// the balance returns to 1000. Its newGame and rebetAllowed flags bring up NewGame and Rebet.
    /// </summary>
    const string Winner = "push winner {\"firstSlotEvenMoneyAmt\":[0],\"secondSlotEvenMoneyAmt\":[0],\"thirdSlotEvenMoneyAmt\":[0],\"firstSlotTotalPoint\":[\"20\"]," +
        "\"secondSlotTotalPoint\":[\"18\"],\"thirdSlotTotalPoint\":[\"17\"],\"playerWinOnFirstSlot\":[true],\"playerWinOnSecondSlot\":[false],\"playerWinOnThirdSlot\":[false]," +
        "\"firstWinAmt\":[100],\"secondWinAmt\":[0],\"thirdWinAmt\":[0],\"dealerWin\":false,\"currentAmt\":1000,\"newGame\":true,\"rebetAllowed\":true}";

    /// <summary>
    /// Plays one full round with 50 on each of the three spots, dealt 20, 18 and 17. PushHand marks
    /// spot 2 a push, DealerCondition turns the dealer's cards to 10, 5, 3, and the checks run
    /// after an 8 s wait.
    /// </summary>
    static void PlayRound()
    {
        Table();
        Bet("50", 1, 2, 3);
        Deal(new[] { "10,10", "9,9", "10,7" }, new[] { "20", "18", "17" });
        Play.Do("push PushHand {\"pushOnFirstSlot\":[false],\"pushOnSecondSlot\":[true],\"pushOnThirdSlot\":[false]}",
            "push DealerCondition {\"dealerBlackJack\":false,\"dealerHandValue\":[\"10,15,18\"],\"dealerCardList\":[\"10,5,3\"],\"isDealerBust\":false}", Winner, "wait 8");
    }

    [Fact]
    public void TheRoundEndsWithTheDealersCardsResultsWinAmountsAndTheNewBalance()
    {
        PlayRound();
        Assert.Equal(new[] { "card10", "card5", "card3" }, Cards("Canvas/Dealer"));
        // The dealer value shows 18, the last entry of dealerHandValue "10,15,18".
        Assert.Equal("18", Play.Text("Canvas/DealerValue/Text"));
        Assert.True(Shown("Canvas/Spot1/Win"));
        Assert.Equal("Winning Amt : $100", Play.Text("Canvas/Spot1/WinAmount/Text"));
        // Spot 3's 17 against the dealer's 18 shows HouseWins, while spot 2's push shows Push
        // rather than HouseWins.
        Assert.True(Shown("Canvas/Spot2/Push") && Shown("Canvas/Spot3/HouseWins") && !Shown("Canvas/Spot2/HouseWins"));
        Assert.Equal("100", Play.Text("Canvas/TotalWin"));
        Assert.Equal("1,000", Play.Text("Canvas/Balance"));
        Assert.True(Shown("Canvas/Buttons/NewGame") && Shown("Canvas/Buttons/Rebet"));
        // A winning round shows an interstitial ad, which is recorded in the MobileAds log.
        Assert.Contains("interstitial shown", GoogleMobileAds.Api.MobileAds.log);
        NoErrors();
    }

    [Fact]
    public void NewGameClearsTheTableAndRebetDealsTheLastBetsAgain()
    {
        PlayRound();
        // NewGame clears the dealer cards, every spot's chips and the result marks.
        Play.Do("click Canvas/Buttons/NewGame", "wait 2");
        Assert.Empty(Cards("Canvas/Dealer"));
        Assert.All(new[] { 1, 2, 3 }, i => Assert.Equal(0, Play.Find("Canvas/Spot" + i + "/Bet").transform.childCount));
        Assert.False(Shown("Canvas/Spot1/Win") || Shown("Canvas/Buttons/NewGame"));
        Bet("20", 2);
        Assert.Equal("$20", Play.Text("Canvas/Spot2/Total"));
        Deal(new[] { "-1,-1", "5,6", "-1,-1" }, new[] { "0", "11", "0" });
        // Counts the ad log before the second round so that only its new entries are compared.
        int ads = GoogleMobileAds.Api.MobileAds.log.Count;
        Play.Do("push DealerCondition {\"dealerBlackJack\":false,\"dealerHandValue\":[\"10,20\"],\"dealerCardList\":[\"10,10\"],\"isDealerBust\":false}", Winner, "wait 8");
        // The first win's interstitial is used up: the second win destroys it and loads a new one.
        Assert.Equal(new[] { "interstitial destroyed", "interstitial loaded" }, GoogleMobileAds.Api.MobileAds.log.Skip(ads));
        // Rebet needs no Deal click: its reply restores spot 2's $20 with one chip, and a third
        // PlayerDeal goes out with that bet.
        Play.Do("reply Rebet {\"playerBet\":[0,20,0]}", "click Canvas/Buttons/Rebet", "wait 3.5");
        Assert.Equal(3, GameServer.Requests.Count(r => r.Cmd == "PlayerDeal"));
        Assert.Equal(20, Sent("PlayerDeal").GetDouble("slot2DealBet"));
        Assert.Equal("$20", Play.Text("Canvas/Spot2/Total"));
        Assert.Equal(1, Play.Find("Canvas/Spot2/Bet").transform.childCount);
        NoErrors();
    }

    [Fact]
    public void ExitAsksThenLeavesTheTableForTheLobby()
    {
        Table();
        // A Lobby entry is added to Player.scenes only when absent, so the scene change has a
        // target and the list never holds it twice.
        if (!Player.scenes.Any(s => s.name == "Lobby")) Player.scenes.Add(("Lobby", () => { }));
        Play.Do("key Escape");
        Assert.True(Shown("Canvas/ExitPanel"));
        Play.Do("click Canvas/ExitPanel/No");
        Assert.False(Shown("Canvas/ExitPanel"));
        // The first Yes meets a scripted failure of UserLeaveRoom: a toast appears and the scene
        // stays BlackJack.
        Play.Do("key Escape", "fail UserLeaveRoom Server is stopped", "click Canvas/ExitPanel/Yes", "wait 0.1");
        Assert.Equal("Server is Stopped.Unable to Leave the room!!!", Play.Text("Canvas/Toast/Message"));
        Assert.Equal("BlackJack", Player.activeScene);
        // With a reply, the leave request goes out from table1 and the Lobby scene loads.
        Play.Do("reply UserLeaveRoom {}", "click Canvas/ExitPanel/Yes", "wait 0.2");
        Assert.Equal("table1", GameServer.Requests.Last(r => r.Cmd == "UserLeaveRoom").Room.Name);
        Assert.Equal("Lobby", Player.activeScene);
    }

    [Fact]
    public void ALostConnectionAtTheTableReturnsToLogin()
    {
        Table();
        // A dropped connection while at the table ends in the Login scene.
        Play.Do("drop", "wait 0.2");
        Assert.Equal("Login", Player.activeScene);
    }

    [Fact]
    public void TheGameEventsRejoinTheRoomWhenTheConnectionComesBack()
    {
        Play.Start("blackjack");
        Play.Do("wait 0.6");
        UserStatics.username.Value = "ann";
        // Logs into the Lobby zone without joining a room, so the events component added next has
        // to reach the game room itself.
        SFS.Login("ann", "", GameStatics.LobbyZone, null, null);
        Play.Do("wait 0.2");
        int connected = 0;
        System.Action count = () => connected++;
        // Connected is static, so the counter is attached before the component exists, so that
        // none of its events are missed. It is detached after the wait, so later tests do not
        // raise this counter.
        GameplayServerEventsBlackjack.Connected += count;
        new GameObject("Events").AddComponent<GameplayServerEventsBlackjack>();
        Play.Do("wait 0.3", "drop", "wait 5.5");
        GameplayServerEventsBlackjack.Connected -= count;
        // After the drop and 5.5 s, the component has rejoined GameRoomTripleChance, with two
        // Connected events in all.
        Assert.Equal(GameStatics.GameRoomTripleChance, SFS.currentRoom?.Name);
        Assert.Equal(2, connected);
    }

    [Fact]
    public void TheChipShopAsksForItemsWithoutARoomAndListsThem()
    {
        Table();
        // The shop's GetItems request carries category buy_chips and no room. The reply's name and
        // price for each item show as one row, separated by two spaces.
        Play.Do("click Canvas/BuyChips", "wait 2.1");
        (string cmd, SFSObject data, Sfs2X.Entities.Room room) = GameServer.Requests.Last();
        Assert.Equal("GetItems", cmd);
        Assert.Null(room);
        Assert.Equal("buy_chips", data.GetUtfString("category"));
        Play.Do("reply GetItems {\"name\":[\"1000 chips\"],\"price\":[\"$1\"]}", "wait 0.1");
        Assert.Equal("1000 chips  $1", Play.Text("Canvas/Shop/Panel/Items/Item0"));
        NoErrors();
    }

    // ===== the rules the jobs rest on =====

    [Fact]
    public void AfterClearAllOnlySpotsBetAgainGetATurn()
    {
        Table();
        Bet("50", 1, 3);
        // Spots 1 and 3 are bet and then cleared, so only spot 2 takes part in the round.
        Play.Do("click Canvas/Buttons/ClearAll", "wait 0.1");
        Bet("20", 2);
        Deal(new[] { "-1,-1", "5,6", "-1,-1" }, new[] { "0", "11", "0" });
        Assert.Equal("turn", Play.Find("Canvas/Spot2/TurnPointer").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Play.Do(Hit("second", "5,6,2", "13", false), "click Canvas/Buttons/Hit", "wait 1");
        Assert.Equal(2, Sent("PlayerHit").GetInt("slotNumber"));
        Assert.Equal("13", Play.Text("Canvas/Spot2/Value"));
        // One stand on spot 2 ends the player's turn, so the cleared spots get no turn.
        Play.Do(Stand("second", "13"), "click Canvas/Buttons/Stand", "wait 0.2");
        Assert.False(Shown("Canvas/Buttons/Hit") || Shown("Canvas/Buttons/Stand"));
        NoErrors();
    }

    [Fact]
    public void ARefusedSplitLeavesTheHandToBePlayedAsOne()
    {
        Table(100);
        Bet("50", 1);
        Deal(new[] { "8,8", "-1,-1", "-1,-1" }, new[] { "16", "0", "0" },
            "SplitCardAuto {\"splitCardOnFirstSlot\":[true],\"splitCardOnSecondSlot\":[false],\"splitCardOnThirdSlot\":[false]}");
        // 10 is short of the 50 a split adds. After Ok the 8s stay one hand, which the hit then
        // plays with a third card and no split hands.
        BlackJackStatics.real_money = 10;
        Play.Do("click Canvas/Buttons/Split", "click Canvas/InsufficientAmountSplit/Ok");
        Play.Do(Hit("first", "8,8,3", "19", false), "click Canvas/Buttons/Hit", "wait 1");
        Assert.Equal(new[] { "card8", "card8", "card3" }, Cards("Canvas/Spot1/CardFrame/Cards"));
        Assert.Equal("19", Play.Text("Canvas/Spot1/Value"));
        Assert.Equal(0, Play.Find("Canvas/Spot1/SplitHands").transform.childCount);
        NoErrors();
    }

    [Fact]
    public void A21AfterAHitStandsTheSpotButABustOnTheLastSpotSendsNoStand()
    {
        Table();
        Bet("50", 1, 3);
        Deal(new[] { "10,5", "-1,-1", "10,6" }, new[] { "15", "0", "16" });
        // The hit to 21 stands spot 1 without a Stand click. The scripted Stand reply answers that
        // PlayerStand, and the turn passes to spot 3.
        Play.Do(Hit("first", "10,5,6", "21", false), Stand("first", "21"), "click Canvas/Buttons/Hit", "wait 1");
        Assert.Equal(1, Sent("PlayerStand").GetInt("slotNumber"));
        Assert.Equal("turn", Play.Find("Canvas/Spot3/TurnPointer").GetComponent<UnityEngine.UI.Image>().sprite.name);
        // A bust on spot 3, the last bet spot, sends no PlayerStand, so only spot 1's stand was
        // sent.
        Play.Do(Hit("third", "10,6,9", "25", true, false), "click Canvas/Buttons/Hit", "wait 1");
        Assert.Equal(3, Sent("PlayerHit").GetInt("slotNumber"));
        Assert.True(Shown("Canvas/Spot3/Bust") && !Shown("Canvas/Spot1/Bust"));
        Assert.Single(GameServer.Requests, r => r.Cmd == "PlayerStand");
        NoErrors();
    }
}
