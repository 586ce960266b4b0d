// Scene file of the dealt Baccarat table ("Baccart").
using Baccarat;
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{

    /// <summary>A tappable object: an Image (the raycast target) and the script that takes the tap.</summary>
    [Scene("Baccart")]
    static void BaccartScene()
    {
        // Unlike the timed table, most components here sit on their own canvas child: Events,
        // UserDetails, Table, Winner, Cards, Deck and ShopList.
        GameObject canvas = Obj("Canvas");
        Common(canvas);
        // Kept in events so the shop button below can call events.OnGetItems.
        GameplayEventsBaccarat events = Add<GameplayEventsBaccarat>("Events", canvas);
        Add<BaccaratUsserDetails>("UserDetails", canvas);

        GameUI ui = Add<GameUI>("Table", canvas);
        ui.MinText = Label("Min", canvas);
        ui.MaxText = Label("Max", canvas);
        ui.playerBalance = Label("Balance", canvas);
        ui.playerWin = Label("Win", canvas);
        ui.playText = Label("Play", canvas);
        // The five chip sprites are made once and shared: each one is the chip's coinImage, its
        // Image sprite and ui.sprites[i].
        ui.sprites = new[] { Art("chip100"), Art("chip500"), Art("chip1000"), Art("chip2000"), Art("chip5000") };
        int[] values = { 100, 500, 1000, 2000, 5000 };
        GameObject chips = Obj("Chips", canvas);
        for (int i = 0; i < values.Length; i++)
        {
            // Tap gets no sprite here; the shared sprite is assigned a few lines below.
            Coins coin = Tap<Coins>("Chip" + values[i], chips);
            coin.value = values[i];
            coin.coinImage = ui.sprites[i];
            coin.GetComponent<Image>().sprite = ui.sprites[i];
            coin.GameObjectToBeHighLighted = Obj("Highlight", coin.gameObject, false);
        }

        WinnerStack winner = Add<WinnerStack>("Winner", canvas);
        GameObject[] blinks = new GameObject[3];
        Transform[] coinParents = new Transform[3];
        GameObject[] masks = new GameObject[3];
        string[] areas = { "Player", "Banker", "Tie" };
        BetType[] types = { BetType.Player, BetType.banker, BetType.Tie };
        // Index i pairs an area name with its bet type (0 Player, 1 Banker, 2 Tie), and the three
        // arrays collect the parts in that order for the fields below.
        for (int i = 0; i < 3; i++)
        {
            CoinAnimations area = Tap<CoinAnimations>(areas[i], canvas);
            area.betType = types[i];
            coinParents[i] = Obj("Coins", area.gameObject).transform;
            masks[i] = Obj("Mask", area.gameObject, false);
            blinks[i] = Obj("Blink", area.gameObject);
            // The blink Image exists but is disabled, so show prints only the name Blink.
            blinks[i].AddComponent<Image>().enabled = false;
        }
        ui.playerCoinParent = coinParents[0];
        ui.bankerCoinParent = coinParents[1];
        ui.tieCoinParent = coinParents[2];
        ui.PlayerMask = masks[0];
        ui.BankerMask = masks[1];
        ui.TieMask = masks[2];
        winner.PlayerBlink = blinks[0];
        winner.bankerBlink = blinks[1];
        winner.tieblink = blinks[2];

        // Both templates are hidden canvas children, each with an Image and an Amount label.
        ui.ObjectToBeInstantiate = Obj("ChipTemplate", canvas, false);
        ui.ObjectToBeInstantiate.AddComponent<Image>();
        Label("Amount", ui.ObjectToBeInstantiate);
        ui.coinPrefab = Obj("CoinPrefab", canvas, false);
        ui.coinPrefab.AddComponent<Image>();
        Label("Amount", ui.coinPrefab);

        ui.DoubleActiveSprite = Art("double");
        ui.DoubleInActiveSprite = Art("double-off");
        ui.ClearActiveSprite = Art("clear");
        ui.ClearInActiveSprite = Art("clear-off");
        // Deal, Double and Clear are created active; Repeat is created hidden.
        ui.Deal = Tap<DealScript>("Deal", canvas).gameObject;
        ui.Double = Tap<DoubleScript>("Double", canvas).gameObject;
        ui.Clear = Tap<ClearScript>("Clear", canvas).gameObject;
        ui.Repeat = Tap<RepeatScript>("Repeat", canvas, null, false).gameObject;
        // Double and Clear then take their off sprites, which are named with a hyphen here
        // (double-off) where the timed table uses an underscore.
        ui.Double.GetComponent<Image>().sprite = ui.DoubleInActiveSprite;
        ui.Clear.GetComponent<Image>().sprite = ui.ClearInActiveSprite;
        ui.redInfo = Obj("RedInfo", canvas, false);
        ui.redSound = Obj("RedSound", canvas, false);

        // Cards: dealt from the deck through a middle point to three slots a side.
        CardsHandler cards = Add<CardsHandler>("Cards", canvas);
        cards.images = new System.Collections.Generic.List<Sprite>();
        // 52 sprites, card0 to card51.
        for (int i = 0; i < 52; i++) cards.images.Add(Art("card" + i));
        CardAnimPositions deal = Add<CardAnimPositions>("Deck", canvas);
        // The card holder, the start point and the intermediate points are all children of the
        // Deck object.
        deal.cardHolder = Obj("CardHolder", deal.gameObject);
        deal.cardHolder.AddComponent<Image>();
        deal.StartPosition = Obj("Start", deal.gameObject);
        deal.IntermediatePositionP = new GameObject[3];
        deal.IntermediatePositionB = new GameObject[3];
        ui.playerCardParent = new GameObject[3];
        ui.bankerCardParent = new GameObject[3];
        GameObject playerCards = Obj("PlayerCards", canvas), bankerCards = Obj("BankerCards", canvas);
        for (int i = 0; i < 3; i++)
        {
            // Names count from 0 here: PlayerMid0 to PlayerMid2, and Slot0 to Slot2 under each
            // side.
            deal.IntermediatePositionP[i] = Obj("PlayerMid" + i, deal.gameObject);
            deal.IntermediatePositionB[i] = Obj("BankerMid" + i, deal.gameObject);
            ui.playerCardParent[i] = Obj("Slot" + i, playerCards);
            ui.bankerCardParent[i] = Obj("Slot" + i, bankerCards);
        }
        // The chained assignment sets all three scales to Vector3.one.
        deal.startScale = deal.intermediateScaling = deal.endScale = Vector3.one;
        ui.PlayerScore = Obj("PlayerScore", canvas, false);
        ui.PlayerScoreText = Label("Text", ui.PlayerScore);
        ui.BankerScore = Obj("BankerScore", canvas, false);
        ui.BankerScoreText = Label("Text", ui.BankerScore);

        // The result objects go on winner, while their texts go on ui; for example,
        // ui.winObjectText is the Text child of winner.winObejct.
        winner.PlayerWin = Obj("PlayerWin", canvas, false);
        winner.BankerWin = Obj("BankerWin", canvas, false);
        winner.winObejct = Obj("WinObject", canvas, false);
        ui.winObjectText = Label("Text", winner.winObejct);
        winner.playObject = Obj("PlayObject", canvas, false);
        ui.playObjectText = Label("Text", winner.playObject);

        ui.alertPanel = Obj("Alert", canvas, false);
        ui.alertPanelText1 = Label("Text1", ui.alertPanel);
        ui.alertPanelText2 = Label("Text2", ui.alertPanel);
        // Each of the two Ok buttons only hides its own panel.
        Btn("Ok", ui.alertPanel, () => ui.alertPanel.SetActive(false));
        ui.lessSufficientBalance = Obj("LowBalance", canvas, false);
        Label("Text", ui.lessSufficientBalance, "You don't have sufficient balance.");
        Btn("Ok", ui.lessSufficientBalance, () => ui.lessSufficientBalance.SetActive(false));
        ui.maintenancePanel = Obj("Maintenance", canvas, false);
        Label("Text", ui.maintenancePanel, "The game is under maintenance.");

        // The chip shop.
        Btn("Shop", canvas, events.OnGetItems);
        // The shop panel starts hidden. Its item template is a hidden Label under List, so the
        // list starts with no visible items.
        InAppPurchaseUnity shop = Add<InAppPurchaseUnity>("ShopList", canvas);
        shop.shopPanel = Obj("Panel", shop.gameObject, false);
        shop.content = Obj("List", shop.shopPanel).transform;
        shop.itemTemplate = Label("Item", shop.content.gameObject);
        shop.itemTemplate.gameObject.SetActive(false);
        // Close hides the panel directly.
        Btn("Close", shop.shopPanel, () => shop.shopPanel.SetActive(false));
    }
}
