// Scene file of the slot game (SlotGame): the machine with its offline theme "barbarian" (cards, bet lines, pool),
// the online theme "panda" (downloaded from SlotTheme.themesFolder), the line renderer's pool, the spin controls,
// the win effects, free spins, the wheel of fortune, the jackpot, and the info panel with paytable and history.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public static partial class Host
{
    // The 25 bet lines of the 5x3 grid: the row (0 at the top) the line crosses on each reel.
    static readonly string[] slotLines = ("11111 00000 22222 01210 21012 00100 22122 12221 10001 01110 21112 10101 12121 " +
        "01010 21212 11011 11211 02020 20202 00200 22022 02220 20002 12021 10201").Split(' ');

    [Scene("SlotGame")]
    static void SlotGameScene()
    {
        GameObject canvas = Obj("Canvas");
        Common(canvas);
        GameObject game = Obj("Slots", canvas);
        SlotMachine machine = Add<SlotMachine>("Machine", game);

        // Collected here and handed to the barbarian theme as its betLines; the online panda theme
        // is given none in this scene.
        List<BetLine> betLines = new List<BetLine>();
        GameObject lines = Obj("BetLines", game);
        // Each line string gives one point per reel by subtracting '0' from its digit. For
        // example, Line4, from "01210", gets the points (0,0), (1,1), (2,2), (3,1) and (4,0).
        for (int i = 0; i < slotLines.Length; i++)
        {
            BetLine line = Add<BetLine>("Line" + (i + 1), lines);
            // The 5 by 3 grid matches the barbarian theme's gridSize and the five characters of
            // every line string.
            line.gridSize = new Int2D { x = 5, y = 3 };
            line.LineNumber = i + 1;
            for (int x = 0; x < 5; x++) line.points.Add(new Int2D { x = x, y = slotLines[i][x] - '0' });
            betLines.Add(line);
        }

        // The pool under key "common" has one prefab, the inactive line renderer. Its five
        // transforms, Point1 to Point5, match the five points of each bet line.
        OPool common = Add<OPool>("CommonPool", game);
        common.key = "common";
        BetlineRenderer renderer = Add<BetlineRenderer>("BetLineRenderer", common.gameObject, false);
        renderer.material = new Material();
        renderer.uiRenderer = renderer.gameObject.AddComponent<UILineRenderer>();
        renderer.points = Enumerable.Range(1, 5).Select(i => Obj("Point" + i, renderer.gameObject).transform).ToArray();
        common.objects = new[] { new OPool.ObjectDetails { prefab = renderer.transform } };

        GameObject themes = Obj("Themes", game);
        SlotTheme barbarian = Add<SlotTheme>("barbarian", themes);
        barbarian.key = "barbarian";
        barbarian.gridSize = new Int2D { x = 5, y = 3 };
        GameObject prefabs = Obj("Cards", barbarian.gameObject, false);
        // faces and ids are parallel arrays of ten entries. Entry i names its object "card" +
        // ids[i] and its sprite "barbarian_" + faces[i], so axe becomes card1 with barbarian_axe.
        string[] faces = "axe shield helmet sword horn ring crown wild scatter bonus".Split(' ');
        int[] ids = { 1, 2, 3, 4, 5, 6, 7, GameStatics.WildCardID, GameStatics.ScatterCardID, GameStatics.BonusCardID };
        for (int i = 0; i < faces.Length; i++)
        {
            SlotCard card = SlotCardPrefab("card" + ids[i], prefabs, barbarian, "barbarian_" + faces[i]);
            card.id = ids[i];
            // Index n pays n + 1 of a kind.
            if (ids[i] > 0) card.multipliers = new[] { 0, 0, 5 * (i + 1), 20 * (i + 1), 100 * (i + 1) };
            barbarian.cards.Add(card);
        }
        // The barbarian row animation puts a barbarian_blur sprite on each of its three rows.
        barbarian.rowAnimation = RowAnimation(barbarian.gameObject, "barbarian_blur");
        barbarian.jackPotRowAnim = Obj("JackpotRowAnimation", barbarian.gameObject, false).transform;
        // The offline theme carries its own bets, from 1 to 20, and the 25 bet lines.
        barbarian.bets = new List<double> { 1, 2, 5, 10, 20 };
        barbarian.betLines = betLines;
        barbarian.betLinesSprite = new Sprite { name = "barbarian_betlines" };

        SlotTheme panda = Add<SlotTheme>("panda", themes);
        panda.key = "panda";
        // The panda theme is flagged online. It gets a single card prefab with no face sprite, row
        // images with no sprite and a frame, but no cards, bets or bet lines here.
        panda.online = true;
        panda.cardPrefab = SlotCardPrefab("CardPrefab", Obj("Cards", panda.gameObject, false), panda, null);
        panda.rowAnimation = RowAnimation(panda.gameObject, null);
        panda.frame = Add<Image>("Frame", panda.gameObject).transform;
        panda.frameBg = Add<Image>("FrameBg", panda.gameObject).transform;

        GameObject reels = Obj("Reels", game);
        machine.reels = Enumerable.Range(0, 5).Select(x => Obj("Reel" + (x + 1), reels).transform).ToArray();
        // Reels sit side by side, cellSize apart, so Reel3 (x = 2) sits at 2 × cellSize on x.
        for (int x = 0; x < 5; x++) machine.reels[x].localPosition = new Vector3(x * machine.cellSize, 0, 0);
        machine.linesParent = Obj("Lines", game).transform;

        GameObject hud = Obj("Hud", game);
        machine.betText = Label("Bet", hud);
        machine.linesText = Label("Lines", hud);
        machine.totalBetText = Label("TotalBet", hud);
        machine.winText = Label("Win", hud);
        machine.fundsText = Label("Funds", hud);
        machine.winLinesText = Label("WinLines", hud);
        machine.jackpotText = Label("Jackpot", hud);

        SpinControls controls = Add<SpinControls>("Controls", game);
        controls.machine = machine;
        // The bet and line buttons pass a step of -1 or +1 to the machine's ChangeBet and
        // ChangeLines.
        Btn("BetMinus", controls.gameObject, () => machine.ChangeBet(-1));
        Btn("BetPlus", controls.gameObject, () => machine.ChangeBet(1));
        Btn("LinesMinus", controls.gameObject, () => machine.ChangeLines(-1));
        Btn("LinesPlus", controls.gameObject, () => machine.ChangeLines(1));
        controls.spinButton = Btn("Spin", controls.gameObject, controls.OnSpinButtonClick).gameObject;
        // The long press on the spin button.
        Btn("Hold", controls.spinButton, controls.OnSpinButtonHold);
        // Stop is created with the false argument, unlike Spin, and its object is stored beside
        // the spin button's.
        controls.stopButton = Btn("Stop", controls.gameObject, controls.OnStopButtonClick, false).gameObject;
        GameObject autoSpins = Obj("AutoSpins", controls.gameObject, false);
        controls.autoSpinButtons = autoSpins;
        // Auto only flips the AutoSpins panel. Its 5, 10 and 25 buttons each capture their own n,
        // since a foreach variable is fresh on every pass.
        Btn("Auto", controls.gameObject, () => autoSpins.SetActive(!autoSpins.activeSelf));
        foreach (int n in new[] { 5, 10, 25 }) Btn(n.ToString(), autoSpins, () => controls.OnAutoSpintButtonClick(n));

        GameObject effects = Obj("Effects", game);
        machine.bigWin = Add<BigWinEffect>("BigWin", effects, false);
        // Big and mega wins show their amounts through a TextEffectIncrement prefixed "$", while
        // ultra win uses a TextEffectSeparated for its amount instead.
        machine.bigWin.winAmtTextEff = Counter("Amount", machine.bigWin.gameObject, "$");
        machine.megaWin = Add<MegaWinEffect>("MegaWin", effects, false);
        machine.megaWin.titleTextEff = Label("Title", machine.megaWin.gameObject).gameObject.AddComponent<TextEffectSeparated>();
        machine.megaWin.winAmtTextEff = Counter("Amount", machine.megaWin.gameObject, "$");
        machine.ultraWin = Add<UltraWinEffect>("UltraWin", effects, false);
        machine.ultraWin.winAmtTextEff = Label("Amount", machine.ultraWin.gameObject).gameObject.AddComponent<TextEffectSeparated>();

        FreeSpinsEffect free = Add<FreeSpinsEffect>("FreeSpins", effects);
        free.popup = Add<UIPopUp>("Popup", free.gameObject);
        free.countText = Label("Count", free.popup.gameObject);
        free.freecount = Obj("FreeCount", free.popup.gameObject, false);
        Label("Label", free.freecount, "FREE SPINS");
        Add<Image>("Number", free.freecount);
        // Five number sprites, barbarian_free1 to barbarian_free5, are given to the free-spins
        // effect.
        free.count_sprite = Enumerable.Range(1, 5).Select(i => new Sprite { name = "barbarian_free" + i }).ToArray();
        free.text_ = Label("Text", free.popup.gameObject, "FREE SPINS").gameObject;
        machine.freeSpins = free;

        WheelOfFortune wheel = Add<WheelOfFortune>("Wheel", effects, false);
        wheel.machine = machine;
        wheel.wheelPivot = Obj("Pivot", wheel.gameObject).transform;
        wheel.winAmtsParent = Obj("Amounts", wheel.wheelPivot.gameObject).transform;
        wheel.winAmounts = new double[] { 50, 100, 150, 200, 250, 500, 750, 1000 };
        // There is one label per prize, Amount1 to Amount8. The loop runs over winAmounts.Length,
        // so adding a prize also adds its label.
        for (int i = 0; i < wheel.winAmounts.Length; i++) Label("Amount" + (i + 1), wheel.winAmtsParent.gameObject);
        // Degrees a frame over the spin; it must not end at 0 or the wheel never settles.
        wheel.speedCurves = new[] { AnimationCurve.Linear(0, 20, 1, 6), AnimationCurve.Linear(0, 15, 1, 8) };
        wheel.stopCurve = AnimationCurve.Linear(0, 1, 1, 0);
        wheel.spinTimeRange = new Vector2(1, 2);
        wheel.winAmountsBgMat = new Material();
        // The prize counter uses "$ " with a space, unlike the "$" of the win effects.
        wheel.winTextEffect = Counter("Prize", wheel.gameObject, "$ ");
        wheel.openAnim = Add<GameAct>("Opening", wheel.gameObject, false);
        wheel.winAnim = Add<GameAct>("WinFlash", wheel.gameObject, false);
        wheel.closeAnim = Add<GameAct>("Closing", wheel.gameObject, false);
        // OnFinished is wired only to the closing act's finished event, not to the opening or win
        // acts.
        wheel.closeAnim.finished.AddListener(wheel.OnFinished);
        // Spin gets no click action here, while Close calls wheel.Close.
        wheel.spinButton = Btn("Spin", wheel.gameObject);
        Btn("Close", wheel.gameObject, wheel.Close);
        wheel.bgAudio = Add<AudioSource>("Music", wheel.gameObject);
        wheel.spinAudio = Add<AudioSource>("SpinSound", wheel.gameObject);
        wheel.winAudio = Add<AudioSource>("WinSound", wheel.gameObject);
        wheel.endAudio = Add<AudioSource>("EndSound", wheel.gameObject);
        machine.wheel = wheel;

        jackPot_scroll jackpot = Add<jackPot_scroll>("Jackpot", effects, false);
        jackpot.jackpotRowAnim = Obj("RowAnimation", jackpot.gameObject);
        jackpot.jackyImages = Enumerable.Range(1, 3).Select(i => Add<Image>("Image" + i, jackpot.gameObject)).ToArray();
        // Each jackpot image gets a sprite named after its own object, so Image1 gets
        // jackpot_Image1.
        foreach (Image image in jackpot.jackyImages) image.sprite = new Sprite { name = "jackpot_" + image.name };
        jackpot.JackPottext = Obj("JackpotText", jackpot.gameObject, false);
        jackpot.jackpotValues = new[] { Label("Name", jackpot.JackPottext), Label("Amount", jackpot.JackPottext) };
        machine.jackpot = jackpot;

        // The info panel is seeded from the barbarian theme, so its wild, scatter and bonus cards
        // are barbarian cards.
        SlotInfo(game, machine, barbarian);
    }

    static void SlotInfo(GameObject game, SlotMachine machine, SlotTheme theme)
    {
        UISLotManager ui = Add<UISLotManager>("UIManager", game);
        ui.settingsPanel = Obj("SettingsPanel", game, false);
        GameObject info = ui.infopanel = Obj("InfoPanel", game, false);
        GameObject tabs = Obj("Tabs", info);
        // Among the info pages and tab markers, only PayTable, PayTableData, Page1 and the
        // PayTable tab's Selected marker are created without the false argument.
        ui.paytable = Obj("PayTable", info);
        ui.paytable_data = Obj("PayTableData", info);
        ui.payLines = Obj("PayLines", info, false);
        ui.rules = Obj("Rules", info, false);
        ui.historyPanel = Obj("History", info, false);
        ui.paytableSelection = Obj("Selected", Btn("PayTable", tabs, ui.actiavtePayTable).gameObject);
        ui.payLinesSelection = Obj("Selected", Btn("PayLines", tabs, ui.actiavtepayLinesTable).gameObject, false);
        ui.rulesSelection = Obj("Selected", Btn("Rules", tabs, ui.actiavteRulesTable).gameObject, false);
        ui.historySelection = Obj("Selected", Btn("History", tabs, ui.actiavteHistoryTable).gameObject, false);
        Btn("Close", info, () => info.SetActive(false));

        PayTable payTable = ui.paytable.AddComponent<PayTable>();
        payTable.machine = machine;
        // Info first runs actiavteInfoTable and then Populate, so the paytable is refilled each
        // time the panel is opened from this button.
        Btn("Info", game, () => { ui.actiavteInfoTable(); payTable.Populate(); });
        ui.card1 = Obj("Page1", ui.paytable_data);
        ui.card2 = Obj("Page2", ui.paytable_data, false);
        ui.card3 = Obj("Page3", ui.paytable_data, false);
        ui.card4 = Obj("Page4", ui.paytable_data, false);
        // The card list fills Page1 under its own transform, from a template PayTableCard made
        // without a seed card.
        UIList list = payTable.cardsList = Add<UIList>("Cards", ui.card1);
        list.container = list.transform;
        list.itemTemplate = PayTableCardObj("Item", ui.card1, null).gameObject;
        // Each special holder starts with a card at child 0, which Populate despawns first.
        payTable.wildCard = PayTableCardObj("Wild", ui.card1, theme.cards.Find(c => c.id == GameStatics.WildCardID));
        // Find returns null when the theme has no card with that id, and PayTableCardObj then
        // leaves the holder empty.
        payTable.scatterCard = PayTableCardObj("Scatter", ui.card1, theme.cards.Find(c => c.id == GameStatics.ScatterCardID));
        payTable.bonusCard = PayTableCardObj("Bonus", ui.card1, theme.cards.Find(c => c.id == GameStatics.BonusCardID));
        payTable.betLinesImage = Add<Image>("BetLinesImage", ui.payLines);
        Label("Text", ui.rules, "Line wins pay from the leftmost reel on the lines played; a spin may win free spins, the wheel of fortune or the jackpot.");

        ui.itemParent = Obj("Rows", ui.historyPanel);
        // The history Row template holds serial number, hand id, played lines, play and win
        // labels, while the two totals sit on the panel itself.
        ui.item = Obj("Row", ui.historyPanel, false);
        ui.sNo = Label("SNo", ui.item);
        ui.handId = Label("HandId", ui.item);
        ui.playedLines = Label("PlayedLines", ui.item);
        ui.play = Label("Play", ui.item);
        ui.win = Label("Win", ui.item);
        ui.playTotal = Label("PlayTotal", ui.historyPanel);
        ui.winTotal = Label("WinTotal", ui.historyPanel);
    }

    /// <summary>
    /// A null face leaves the Face image's sprite unset, as for the panda prefab.
    /// </summary>
    static SlotCard SlotCardPrefab(string name, GameObject parent, SlotTheme theme, string face)
    {
        SlotCard card = Add<SlotCard>(name, parent);
        card.theme = theme;
        Add<Image>("Background", card.gameObject);
        card.image = Add<Image>("Face", card.gameObject);
        if (face != null) card.image.sprite = new Sprite { name = face };
        card.anim = Obj("Anim", card.gameObject);
        card.anim.AddComponent<Image>();
        card.anim.AddComponent<SheetAnimation>();
        return card;
    }

    /// <summary>
    /// Each of the three row images gets a new Sprite named blur, or no sprite when blur is null,
    /// as for the panda theme.
    /// </summary>
    static Transform RowAnimation(GameObject theme, string blur)
    {
        GameObject rows = Obj("RowAnimation", theme, false);
        for (int i = 1; i <= 3; i++) Add<Image>("Row" + i, rows).sprite = blur == null ? null : new Sprite { name = blur };
        return rows.transform;
    }

    /// <summary>
    /// Adds a TextEffectIncrement to a new label and sets its prefix: "$" for the win amounts and
    /// "$ " for the wheel prize.
    /// </summary>
    static TextEffectIncrement Counter(string name, GameObject parent, string prefix)
    {
        TextEffectIncrement counter = Label(name, parent).gameObject.AddComponent<TextEffectIncrement>();
        counter.prefix = prefix;
        return counter;
    }

    static PayTableCard PayTableCardObj(string name, GameObject parent, SlotCard seed)
    {
        PayTableCard ptc = Add<PayTableCard>(name, parent, false);
        ptc.cardHolder = Obj("Holder", ptc.gameObject).transform;
        ptc.cardInfoText = Label("Info", ptc.gameObject);
        // Instantiate gives the copy a "(Clone)" suffix, so its name is reset to the seed's.
        // Without a seed the holder stays empty.
        if (seed != null) Object.Instantiate(seed.gameObject, ptc.cardHolder).name = seed.name;
        return ptc;
    }
}
