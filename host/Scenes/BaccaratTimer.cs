// Scene file of the timed Baccarat table (BaccaratTimer).
using System.Collections.Generic;
using BaccaratTimer;
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
    /// <summary>
    /// Registered under "BaccaratTimer". The game components all sit on one "Game" object under the
    /// canvas, while the dealt table gives most of them their own object.
    /// </summary>
    [Scene("BaccaratTimer")]
    static void BaccaratTimerScene()
    {
        GameObject canvas = Obj("Canvas");
        // Common puts Loading, Popup and Toast on the canvas first, so they come before Game among
        // its children and in the show output.
        Common(canvas);
        GameObject game = Obj("Game", canvas);
        GameUI ui = game.AddComponent<GameUI>();
        ui.allowCoinInstance = ui.timeStamp = ui.infoPanelAllowed = true;

        // Balance, stake, win, limits and the session clock
        ui.playerBalance = Label("Balance", canvas);
        ui.playText = Label("Play", canvas);
        ui.playerWin = Label("Win", canvas);
        ui.MinText = Label("Min", canvas);
        ui.MaxText = Label("Max", canvas);
        // Each of these arrays holds one entry, the same Text already stored in playText or
        // playerBalance.
        ui.updatedPlayText = new[] { ui.playText };
        ui.updatedplayerAmount = new[] { ui.playerBalance };
        SessionTimer timer = game.AddComponent<SessionTimer>();
        UIClock clock = Add<UIClock>("Clock", canvas);
        // The clock's Text goes on the clock object itself, and the timer's clock list holds only
        // this clock.
        clock.text = clock.gameObject.AddComponent<Text>();
        timer.timerClocks = new[] { clock };
        timer.PlayChips = Label("PlayChips", canvas, "PLACE YOUR CHIPS");
        // An empty array, so the timer holds no objects to turn red.
        timer.redObjects = new GameObject[0];
        timer.red = Color.red;
        timer.yellow = Color.yellow;

        // Chips
        ui.sprites = new Sprite[5];
        GameObject chips = Obj("Chips", canvas);
        // Five values, one for each slot of ui.sprites; index i ties a value to its chip and
        // sprite. For example, i=2 gives Chip1000 with the sprite chip1000 and the value 1000.
        int[] values = { 100, 500, 1000, 2000, 5000 };
        for (int i = 0; i < values.Length; i++)
        {
            Coins chip = Tap<Coins>("Chip" + values[i], chips, "chip" + values[i]);
            chip.value = values[i];
            // Tap has already given the Image a blank sprite named "chip" plus the value; that
            // same Sprite object becomes both the chip's coinImage and ui.sprites[i].
            chip.coinImage = ui.sprites[i] = chip.GetComponent<Image>().sprite;
            chip.GameObjectToBeHighLighted = Obj("Highlight", chip.gameObject, false);
        }
        // Prefabs is hidden, so its children stay out of GameObject.Find and the show output, even
        // though SelectedChip itself is created active.
        GameObject prefabs = Obj("Prefabs", canvas, false);
        ui.coinPrefab = Pic("Coin", prefabs, null, false).gameObject;
        Label("Total", ui.coinPrefab);
        ui.ObjectToBeInstantiate = Pic("SelectedChip", prefabs).gameObject;

        // Bet areas, their chip stacks, blinks and masks
        WinnerStack winner = game.AddComponent<WinnerStack>();
        winner.playerWin = Art("playerWin");
        winner.bankerWin = Art("bankerWin");
        winner.tieWin = Art("tie");
        // Builds one bet area under the canvas and returns its Stack transform as the coin parent.
        // Its Blink image and hidden Mask come back through the out parameters, so each call sets
        // three fields at once.
        Transform Area(string name, BetType type, out GameObject blink, out GameObject mask)
        {
            CoinAnimations area = Tap<CoinAnimations>(name, canvas, null);
            area.betType = type;
            blink = Pic("Blink", area.gameObject, "blink").gameObject;
            mask = Obj("Mask", area.gameObject, false);
            return Obj("Stack", area.gameObject).transform;
        }
        // The areas are made in the order Player, Banker, Tie; the out arguments are fields of
        // winner and ui and are written directly.
        ui.playerCoinParent = Area("Player", BetType.Player, out winner.PlayerBlink, out ui.PlayerMask);
        ui.bankerCoinParent = Area("Banker", BetType.banker, out winner.bankerBlink, out ui.BankerMask);
        ui.tieCoinParent = Area("Tie", BetType.Tie, out winner.tieblink, out ui.TieMask);

        // Cards and scores
        CardsHandler cards = game.AddComponent<CardsHandler>();
        cards.images = new List<Sprite>();
        // i runs up to 52 inclusive, giving 53 sprites, card0 to card52, in list order.
        for (int i = 0; i <= 52; i++) cards.images.Add(Art("card" + i));
        CardAnimPositions deal = game.AddComponent<CardAnimPositions>();
        GameObject deck = Obj("Deck", canvas);
        deal.StartPosition = deck;
        deal.cardHolder = Pic("Card", deck).gameObject;
        // The chained assignment sets all three scales to Vector3.one.
        deal.startScale = deal.intermediateScaling = deal.endScale = Vector3.one;
        deal.IntermediatePositionP = new GameObject[3];
        deal.IntermediatePositionB = new GameObject[3];
        ui.playerCardParent = new GameObject[3];
        ui.bankerCardParent = new GameObject[3];
        GameObject playerCards = Obj("PlayerCards", canvas);
        GameObject bankerCards = Obj("BankerCards", canvas);
        // The intermediate points are MidP1 to MidP3 and MidB1 to MidB3 under the deck. Both
        // sides' slots are Slot1 to Slot3 and are told apart by their parent, as in
        // Canvas/BankerCards/Slot2.
        for (int i = 0; i < 3; i++)
        {
            deal.IntermediatePositionP[i] = Obj("MidP" + (i + 1), deck);
            deal.IntermediatePositionB[i] = Obj("MidB" + (i + 1), deck);
            ui.playerCardParent[i] = Obj("Slot" + (i + 1), playerCards);
            ui.bankerCardParent[i] = Obj("Slot" + (i + 1), bankerCards);
        }
        // Both score objects are named Score and start hidden; their Text child holds the number.
        ui.PlayerScore = Obj("Score", playerCards, false);
        ui.PlayerScoreText = Label("Text", ui.PlayerScore);
        ui.BankerScore = Obj("Score", bankerCards, false);
        ui.BankerScoreText = Label("Text", ui.BankerScore);

        // Results and the strip of the last results
        ui.PlayerWin = Label("PlayerWins", canvas, "PLAYER WINS").gameObject;
        ui.BankerWin = Label("BankerWins", canvas, "BANKER WINS").gameObject;
        ui.winObejct = Obj("WinPopup", canvas, false);
        ui.winObjectText = Label("Amount", ui.winObejct);
        ui.playObject = Obj("PlayPopup", canvas, false);
        ui.playObjectText = Label("Amount", ui.playObject);
        GameObject lastWins = Obj("LastWins", canvas);
        ui.WinnerGameObjectPositions = new GameObject[7];
        // Seven images named "1" to "7" with no sprite, so show lists only their names.
        for (int i = 0; i < 7; i++) ui.WinnerGameObjectPositions[i] = Pic("" + (i + 1), lastWins).gameObject;

        // Round actions
        ui.DoubleActiveSprite = Art("double");
        ui.DoubleInActiveSprite = Art("double_off");
        ui.ClearActiveSprite = Art("clear");
        ui.ClearInActiveSprite = Art("clear_off");
        ui.RepeatSpriteSelection = Art("repeat");
        ui.RepeatInActiveSprite = Art("repeat_off");
        // Double, Clear and Repeat start on their off sprites; the sprites above are blank sprites
        // named for each state.
        ui.Double = Tap<DoubleScript>("Double", canvas, "double_off").gameObject;
        ui.Clear = Tap<ClearScript>("Clear", canvas, "clear_off").gameObject;
        ui.Repeat = Tap<RepeatScript>("Repeat", canvas, "repeat_off").gameObject;
        // Deal is hidden and holds the DealScript. The same instance is stored in ui and in
        // AutoResponseHandlers, so both refer to one script.
        ui.Deal = Obj("Deal", canvas, false);
        ui._dealScriptObj = ui.Deal.AddComponent<DealScript>();
        AutoResponseHandlers auto = game.AddComponent<AutoResponseHandlers>();
        auto._dealScriptObj = ui._dealScriptObj;
        auto._winnerStackObj = winner;

        // Banners
        ui.placeYourBets = Label("PlaceYourBets", canvas, "PLACE YOUR BETS").gameObject;
        ui.lastChance = Label("LastChance", canvas, "LAST CHANCE").gameObject;
        ui.noMoreBets = Label("NoMoreBets", canvas, "NO MORE BETS").gameObject;
        ui.inProgressPopUp = Label("InProgress", canvas, "Game in progress, please wait for the next session").gameObject;
        // Label creates each banner active, so they are hidden here once they are made.
        foreach (GameObject banner in new[] { ui.placeYourBets, ui.lastChance, ui.noMoreBets, ui.inProgressPopUp }) banner.SetActive(false);

        // Info (rules and history), sound
        Btn("Info", canvas, ui.OnInfoClick);
        ui.redInfo = Obj("RedInfo", canvas, false);
        GameObject sound = Btn("Sound", canvas, ui.OnSoundbuttonClick).gameObject;
        ui.soundOn = Obj("On", sound);
        ui.soundOff = Obj("Off", sound);
        ui.redSound = Obj("RedSound", canvas, false);
        ui.infoPanel = Obj("InfoPanel", canvas, false);
        ui.ruleSelectionOnn = Art("rules_on");
        ui.ruleSelectionOff = Art("rules_off");
        ui.historySelectionOnn = Art("history_on");
        ui.historySelectionOff = Art("history_off");
        // Btn gives each button an Image as its target graphic, so GetComponent<Image>() returns
        // that image for the rules and history tabs.
        ui.rules = Btn("Rules", ui.infoPanel, ui.OnRulesClick).GetComponent<Image>();
        ui.history = Btn("History", ui.infoPanel, ui.OnHistoryClick).GetComponent<Image>();
        Btn("Cross", ui.infoPanel, ui.OnCrossButton);
        ui.rulesPanel = Obj("RulesPanel", ui.infoPanel, false);
        Label("Text", ui.rulesPanel, "Bet on Player, Banker or Tie before the clock runs out. The hand closest to 9 wins.");
        ui.historyPanel = Obj("HistoryPanel", ui.infoPanel, false);
        ui.itemParent = Obj("Items", ui.historyPanel);
        // The history row template is hidden and carries four labels: No, Game, Bet and Win.
        ui.item = Obj("Item", ui.itemParent, false);
        ui.item1 = Label("No", ui.item);
        ui.item2 = Label("Game", ui.item);
        ui.item3 = Label("Bet", ui.item);
        ui.item4 = Label("Win", ui.item);
        ui.playTotal = Label("PlayTotal", ui.historyPanel);
        ui.winTotal = Label("WinTotal", ui.historyPanel);

        // Alerts and the exit popup
        ui.alertPanel = Obj("AlertPanel", canvas, false);
        ui.alertPanelText1 = Label("Text1", ui.alertPanel);
        ui.alertPanelText2 = Label("Text2", ui.alertPanel);
        Btn("Ok", ui.alertPanel, ui.AlertOkButton);
        ui.lessSufficientBalance = Obj("LessBalance", canvas, false);
        Label("Text", ui.lessSufficientBalance, "You don't have sufficient balance.");
        Btn("Ok", ui.lessSufficientBalance, ui.lessSufficientBalanceOkButton);
        ui.exitPanel = Obj("ExitPanel", canvas, false);
        Label("Text", ui.exitPanel, "Do you want to leave the table?");
        Btn("Yes", ui.exitPanel, ui.exit);
        // No closes the exit panel itself through a lambda, while Yes goes to ui.exit.
        Btn("No", ui.exitPanel, () => ui.exitPanel.SetActive(false));

        // These three components are added after every field above is set, and none of their
        // fields is set here.
        game.AddComponent<BaccaratUsserDetails>();
        game.AddComponent<GameplayEventsBaccaratTimer>();
        game.AddComponent<LogOut>();
    }
}
