// Scene file of the BlackJack table: three spots, the dealer, chips, the table buttons (IPointer), prompts, result popups.
using System.Collections.Generic;
using BlackJack;
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
    /// <summary>
    /// Index-aligned with chipWorth: chip i is named chipWorth[i] and tagged chipTags[i]. For
    /// example, i=0 gives the tray chip "10" and the prefab "Chip10", both tagged "25Coin".
    /// </summary>
    static readonly string[] chipTags = { "25Coin", "100Coin", "200Coin", "500Coin", "1KCoin", "5KCoin" };
    static readonly string[] chipWorth = { "10", "20", "50", "100", "200", "500" };
    /// <summary>
    /// Spot i's card row takes spotTags[i]: Left for 0, Middle for 1, Right for 2.
    /// </summary>
    static readonly string[] spotTags = { "playerSlot_Left", "playerSlot_Middle", "playerSlot_Right" };


    /// <summary>An object with an image, as the scene's art holds one.</summary>
    static GameObject TablePic(string name, GameObject parent, bool active = true, string tag = "Untagged")
    {
        // Add creates the object together with its Image; the tag defaults to "Untagged".
        GameObject go = Add<Image>(name, parent, active).gameObject;
        go.tag = tag;
        return go;
    }

    /// <summary>A table button: IPointer with its BUTTON, and its label.</summary>
    static GameObject Key(string name, GameObject parent, BUTTON button, bool active = false)
    {
        // Hidden by default, unlike TablePic; the label shows the object's name. This overload has
        // no Command attribute, so Start's scan never registers it alongside the key command.
        GameObject go = TablePic(name, parent, active);
        go.AddComponent<IPointer>().button = button;
        Label("Text", go, name);
        return go;
    }

    /// <summary>A hidden panel or popup with a text (a child, as the code reads it).</summary>
    static GameObject Panel(string name, GameObject parent, string text = "")
    {
        // Always hidden, with a Text child that holds the given text.
        GameObject go = TablePic(name, parent, false);
        Label("Text", go, text);
        return go;
    }

    /// <summary>
    /// make is called with 0, 1 and 2, in that order.
    /// </summary>
    static GameObject[] Three(System.Func<int, GameObject> make) => new[] { make(0), make(1), make(2) };

    [Scene("BlackJack")]
    static void BlackJackScene()
    {
        GameObject canvas = Obj("Canvas");
        Common(canvas);
        // Prefabs is a hidden root, not under the canvas, so show without a path leaves it and its
        // contents out.
        GameObject prefabs = Obj("Prefabs", null, false);
        // Every table component goes on this one Table object.
        GameObject table = Obj("Table", canvas);
        SFSBlackJack sfs = table.AddComponent<SFSBlackJack>();
        table.AddComponent<BlackJackStatics>();
        table.AddComponent<DataBaseSentParameters>();
        ConditionalUI ui = table.AddComponent<ConditionalUI>();
        CoinsAnimations coins = table.AddComponent<CoinsAnimations>();
        CardAnimPositions cards = table.AddComponent<CardAnimPositions>();
        Slots slots = table.AddComponent<Slots>();
        AddCoin addCoin = table.AddComponent<AddCoin>();
        CoinHighlight highlight = table.AddComponent<CoinHighlight>();
        TurnChange turn = table.AddComponent<TurnChange>();
        PopUps popUps = table.AddComponent<PopUps>();
        UserDetails user = table.AddComponent<UserDetails>();
        // The deck uses the CardsHandler type from BaccaratTimer and is filled with 53 sprites,
        // card0 to card52.
        BaccaratTimer.CardsHandler deck = table.AddComponent<BaccaratTimer.CardsHandler>();
        deck.images = new List<Sprite>();
        for (int i = 0; i <= 52; i++) deck.images.Add(Art("card" + i));
        // AdMob is another root object, outside the canvas.
        Add<AdMob>("AdMob");

        user.userBalance = Label("Balance", canvas);
        ui.Totalbet = Label("TotalBet", canvas).gameObject;
        ui.TotalWin = Label("TotalWin", canvas).gameObject;
        // Looks up the Loading child that Common added to the canvas, so this line must come after
        // Common. If Loading were missing, Transform.Find would return null and the GetComponent
        // call would throw.
        ui.loadingIndicator = canvas.transform.Find("Loading").GetComponent<LoadingIndicator>();

        // The dealer and the deck.
        GameObject dealer = Add<HorizontalLayoutGroup>("Dealer", canvas).gameObject;
        // Positions are local: the dealer at (0, 300), the deck at (400, 300) and the discard at
        // (-400, 300), above the spots at y 0 and the tray at y -300.
        dealer.tag = "dealersSlot";
        dealer.transform.localPosition = new Vector3(0, 300, 0);
        cards.dealersSlot = dealer;
        turn.dealerHandValue = Obj("DealerValue", canvas, false);
        Label("Text", turn.dealerHandValue);
        cards.startcardPos = Obj("Deck", canvas).transform;
        cards.startcardPos.localPosition = new Vector3(400, 300, 0);
        cards.finishCardPos = Obj("Discard", canvas);
        cards.finishCardPos.transform.localPosition = new Vector3(-400, 300, 0);
        // The card prefab sits under the hidden Prefabs root.
        cards.CardGameObject = TablePic("Card", prefabs);
        cards.cardbackSprite = Art("cardback");
        // The chained assignment sets the start and end scales of cards and coins to Vector3.one,
        // and the next line ends the card turned 180 degrees about Y.
        cards.startScaleForCard = cards.endScaleForCard = coins.startScaleForCard = coins.endScaleForCard = Vector3.one;
        cards.endRotationForCard = new Vector3(0, 180, 0);
        turn.turnSprite = Art("turn");
        turn.NonturnSprite = Art("noturn");
        slots.normalBetSprite = Art("bet");

        // The split hand prefab: child 0 is the hand, holding the card row, Pointer, Bust, WinAmt, HouseWins and Push.
        GameObject split = Obj("SplitHand", prefabs);
        // Hand is child 0 of SplitHand. Its children are created in the order Cards, Pointer,
        // Bust, WinAmt, HouseWins, Push, which gives them sibling indexes 0 to 5.
        GameObject hand = Obj("Hand", split);
        Add<HorizontalLayoutGroup>("Cards", hand);
        TablePic("Pointer", hand);
        // Pointer is looked up by name right after it is made, to give it a Text child.
        Label("Text", hand.transform.Find("Pointer").gameObject);
        Panel("Bust", hand, "Bust");
        // WinAmt is an active plain object with a Text child, while Bust, HouseWins and Push are
        // hidden panels.
        Label("Text", Obj("WinAmt", hand));
        Panel("HouseWins", hand, "House wins");
        Panel("Push", hand, "Push");
        cards.SplitCardPrefab = split;
        // The insurance chip prefab also lives under Prefabs, with a Text child.
        ui.Insurance_Prefab = Obj("InsuranceChip", prefabs);
        Label("Text", ui.Insurance_Prefab);

        // The three spots: spot i is betSlot(i+1) and playerSlot_Left/Middle/Right.
        GameObject[] spots = Three(i => Obj("Spot" + (i + 1), canvas));
        // Writes indexes 0 to 2 into arrays this method does not create, so each of them must
        // already have at least three entries. The spots' x positions are -300, 0 and 300.
        for (int i = 0; i < 3; i++)
        {
            GameObject spot = spots[i];
            spot.transform.localPosition = new Vector3(-300 + 300 * i, 0, 0);
            GameObject frame = TablePic("CardFrame", spot);
            // The card row is nested in CardFrame, and the spot tag goes on the row, not on the
            // frame.
            slots.CardSlot[i] = Add<HorizontalLayoutGroup>("Cards", frame).gameObject;
            slots.CardSlot[i].tag = spotTags[i];
            slots.CardHighLightSlot[i] = TablePic("CardHighlight", spot);
            // Tags count from 1 while betSlotIndex counts from 0: spot 0's bet is tagged betSlot1
            // with index 0.
            slots.BetSlot[i] = TablePic("Bet", spot, true, "betSlot" + (i + 1));
            slots.BetSlot[i].AddComponent<BetSlotsIPointer>().betSlotIndex = i;
            slots.highLightBetButton[i] = TablePic("BetHighlight", spot);
            coins.totalAmount[i] = Label("Total", spot);
            slots.slotHandValue[i] = Label("Value", spot);
            // The turn pointers start hidden, as does each Panel-made popup on the spot.
            turn.turnPointer[i] = TablePic("TurnPointer", spot, false);
            cards.splitHolders[i] = Obj("SplitHands", spot);
            ui.insuranceTarget[i] = Obj("Insurance", spot);
            ui.insurancePopUp[i] = Panel("InsuranceOffer", spot, "Insurance?");
            ui.evenMoneyPopUp[i] = Panel("EvenMoneyOffer", spot, "Even money?");
            popUps.BustPopUp[i] = Panel("Bust", spot, "Bust");
            popUps.WinningAnimation[i] = Panel("Win", spot, "You win");
            popUps.HouseWinPoPUp[i] = Panel("HouseWins", spot, "House wins");
            popUps.pushPopUp[i] = Panel("Push", spot, "Push");
            popUps.WinningAmt[i] = Panel("WinAmount", spot);
            popUps.insurancePopUp[i] = Panel("InsuranceLost", spot);
            popUps.insuranceWonAmt[i] = Panel("InsuranceWon", spot);
            popUps.EvenMoneyPoPUp[i] = Panel("EvenMoney", spot);
        }
        popUps.DealerBustPopUp = Panel("DealerBust", canvas, "Dealer bust");
        popUps.dealerWon = Panel("DealerWon", canvas, "Dealer won");
        // Three null entries; this scene puts no BetSlots in it.
        coins.betSlots = new BetSlots[3];

        // The chip tray: a chip of each kind, its highlight, and the chip prefab it stacks.
        GameObject tray = Obj("Chips", canvas);
        tray.transform.localPosition = new Vector3(0, -300, 0);
        GameObject[] trayChips = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            GameObject chip = TablePic(chipWorth[i], tray, true, chipTags[i]);
            // The tray chips sit at x -250, -150, -50, 50, 150 and 250.
            chip.transform.localPosition = new Vector3(-250 + 100 * i, 0, 0);
            CoinIPointer pointer = chip.AddComponent<CoinIPointer>();
            // Only chip 0's highlight starts active, matching the highlight chosen below as the
            // first selection.
            pointer.coinHighLightPrefab = TablePic("Highlight", chip, i == 0);
            // One prefab object per chip, shared by the chip's CoinIPointer and by
            // addCoin.CoinPrefabs[i], and carrying the chip's tag.
            pointer.coinPrefab = addCoin.CoinPrefabs[i] = TablePic("Chip" + chipWorth[i], prefabs, true, chipTags[i]);
            pointer.initialPosOfCoins = tray;
            trayChips[i] = chip;
        }
        // The Coin fields take the tray chips by index, from 0 for Coin25 up to 5 for Coin5K.
        coins.Coin25 = trayChips[0];
        coins.Coin100 = trayChips[1];
        coins.Coin200 = trayChips[2];
        coins.Coin500 = trayChips[3];
        coins.Coin1K = trayChips[4];
        coins.Coin5K = trayChips[5];
        highlight.startCoinPrefab = addCoin.CoinPrefabs[0];
        // The same Highlight object, chip 0's, is stored in both the highlight component and sfs.
        highlight.prevSelectionCoin = sfs.coinHighlight = trayChips[0].transform.Find("Highlight").gameObject;

        // The table buttons, each an IPointer as the code routes them; hidden until the code shows them.
        GameObject buttons = Obj("Buttons", canvas);
        // Key hides each of these buttons; the BUTTON values go to IPointer as written.
        ui.dealButton = Key("Deal", buttons, BUTTON.dealButton);
        ui.clearButton = Key("Clear", buttons, BUTTON.clearButton);
        ui.allClearButton = Key("ClearAll", buttons, BUTTON.clearAllButton);
        ui.hitButton = Key("Hit", buttons, BUTTON.hittButton);
        ui.standButton = Key("Stand", buttons, BUTTON.standButton);
        ui.doubleButton = Key("Double", buttons, BUTTON.doubleButton);
        ui.splitButton = Key("Split", buttons, BUTTON.splitButton);
        ui.newGame = Key("NewGame", buttons, BUTTON.New_Game);
        ui.rebetAllowed = Key("Rebet", buttons, BUTTON.Rebet_Game);
        // The insurance array holds Yes, No, YesToAll and NoToAll in that order; the even-money
        // array below holds Yes and No.
        ui.insurance_Buttons = new[] { Key("InsuranceYes", buttons, BUTTON.Insurance_Yes), Key("InsuranceNo", buttons, BUTTON.Insurance_No),
            Key("InsuranceYesToAll", buttons, BUTTON.Insurance_YesToAll), Key("InsuranceNoToAll", buttons, BUTTON.Insurance_NoToAll) };
        ui.evenMoney_Buttons = new[] { Key("EvenMoneyYes", buttons, BUTTON.EvenMoney_Yes), Key("EvenMoneyNo", buttons, BUTTON.EvenMoney_No) };
        ui.insuranceSlot = Panel("InsuranceSlot", canvas);

        // Panels.
        ui.exit_Panel = Panel("ExitPanel", canvas, "Do you want to leave the table?");
        // Buttons inside panels are created active, so they appear whenever their panel is shown.
        Key("Yes", ui.exit_Panel, BUTTON.Exit_Yes, true);
        Key("No", ui.exit_Panel, BUTTON.Exit_No, true);
        ui.InSufficientAmount = Panel("InsufficientAmount", canvas, "Insufficient balance");
        Key("Ok", ui.InSufficientAmount, BUTTON.InSufficient_Balance, true);
        ui.InSufficientAmountSplit = Panel("InsufficientAmountSplit", canvas, "Insufficient balance to split");
        Key("Ok", ui.InSufficientAmountSplit, BUTTON.InSufficient_BalanceSplit, true);
        ui.Hit17hitPanel = Panel("Hit17Panel", canvas, "Your hand is");
        // Number is a separate label beside the panel's own Text child.
        ui.Hit17hitPanelNumber = Label("Number", ui.Hit17hitPanel).gameObject;
        Key("Yes", ui.Hit17hitPanel, BUTTON.Yes_Hit, true);
        Key("No", ui.Hit17hitPanel, BUTTON.No_Hit, true);
        ui.PlaceYourBet = Panel("PlaceYourBet", canvas, "Place your bet");
        Key("Ok", ui.PlaceYourBet, BUTTON.Yes_Bet, true);
        ui.CantPlay = Panel("CantPlay", canvas, "Not enough chips to play");
        ui.ConnectionToServerLost = Panel("ConnectionLost", canvas, "Connection lost");
        // The bonus panel and its Amount label are stored on the card component.
        cards.bonusPanel = Panel("BonusPanel", canvas, "Welcome bonus");
        cards.bonusPaneltxt = Label("Amount", cards.bonusPanel);

        // The chip shop.
        Btn("BuyChips", canvas, sfs.OnGetItems);
        // The buffering object is tagged BufferingIndicator, starts active and carries an
        // Animator.
        TablePic("Buffering", canvas, true, "BufferingIndicator").AddComponent<Animator>();
        // Same shop layout as the dealt Baccarat table but with no Close button; the BuyChips
        // button above calls sfs.OnGetItems.
        InAppPurchaseUnity shop = Add<InAppPurchaseUnity>("Shop", canvas);
        shop.shopPanel = Obj("Panel", shop.gameObject, false);
        shop.content = Obj("Items", shop.shopPanel).transform;
        shop.itemTemplate = Label("Item", shop.content.gameObject);
        shop.itemTemplate.gameObject.SetActive(false);
    }
}
