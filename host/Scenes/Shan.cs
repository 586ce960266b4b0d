// Scene files of the Shan game: its lobby (ShanLobby) and its table (Gameplay).
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
    /// <summary>
    /// Word names indexed by seat count, used to build TableUI field names in the seat loop.
    /// Indices 0 and 1 are empty because that loop only runs n from 2 to 6; for example,
    /// seatCounts[4] is "Four".
    /// </summary>
    static readonly string[] seatCounts = { "", "", "Two", "Three", "Four", "Five", "Six" };

    [Scene("ShanLobby")]
    static void ShanLobbyScene()
    {
        GameObject canvas = Obj("Canvas");
        Common(canvas);
        // ShanCommon adds the message popup and SkipOutPlayer, then returns the indicator this
        // lobby gives to ShanLobby and to the lost-connection popup.
        LoadingIndicator loading = ShanCommon(canvas);
        GameObject lobby = Obj("Lobby", canvas);

        UI ui = Add<UI>("UI", lobby);
        ui.playerNameText = new[] { Label("Welcome", lobby) };
        ui.playerAmount = new[] { Label("Balance", lobby) };
        GameObject settings = Obj("Settings", lobby);
        ui.soundOnButton = Obj("SoundOn", settings);
        ui.VibrationOnButton = Obj("VibrationOn", settings);
        // Each settings button calls its handler on ui and then flips its indicator, so an active
        // SoundOn becomes inactive and turns back on at the next click.
        Btn("Sound", settings, () => { ui.OnSoundClick(); ui.soundOnButton.SetActive(!ui.soundOnButton.activeSelf); });
        Btn("Vibration", settings, () => { ui.OnVibrationClick(); ui.VibrationOnButton.SetActive(!ui.VibrationOnButton.activeSelf); });
        ui.BackPopUp = Obj("BackPopUp", canvas, false);
        Btn("Yes", ui.BackPopUp, ui.ExitYes);
        Btn("No", ui.BackPopUp, ui.ExitNo);
        // Back only shows BackPopUp, whose Yes and No call ExitYes and ExitNo.
        Btn("Back", lobby, () => ui.BackPopUp.SetActive(true));

        ShanLobby shan = Add<ShanLobby>("ShanLobby", lobby);
        shan.loadingIndicator = loading;
        shan.popUp = ConnectionLostPopUp(canvas, loading);
        Btn("Logout", lobby, shan.OnLogout);

        GameObject filters = Obj("Status", lobby);
        foreach (string status in new[] { "Waiting", "Running", "Full" })
        {
            // filter is declared before the statement that assigns it so the click lambda can
            // capture it. The lambda runs on a later click, when filter already holds this pass's
            // TableStatusMaintain, and each foreach pass has its own filter and status.
            TableStatusMaintain filter = null;
            filter = Btn(status, filters, () => filter.TableStatusClick(status)).gameObject.AddComponent<TableStatusMaintain>();
            filter.activeImage = Obj("Active", filter.gameObject, false);
        }

        LobbyList list = Add<LobbyList>("Tables", lobby);
        // Rows go under the list's own transform. The Row template, carrying name, seats, status
        // and Join, is created with the false argument.
        list.content = list.transform;
        LobbyItemList row = Add<LobbyItemList>("Row", list.gameObject, false);
        row.tableNameText = Label("Name", row.gameObject);
        row.seatsText = Label("Seats", row.gameObject);
        row.statusText = Label("Status", row.gameObject);
        row.joinButton = Btn("Join", row.gameObject);
        list.itemTemplate = row;

        floatingBubble bubble = Add<floatingBubble>("FloatingBubble", lobby);
        bubble.bubble = Obj("Bubble", bubble.gameObject);
    }

    [Scene("Gameplay")]
    static void GameplayScene()
    {
        GameObject canvas = Obj("Canvas");
        Common(canvas);
        LoadingIndicator loading = ShanCommon(canvas);
        Shan.CardManager cards = Add<Shan.CardManager>("CardManager", canvas);
        // Sprites card0 through card52, one per index of the CardManager list.
        for (int i = 0; i < 53; i++) cards.cards.Add(new Sprite { name = "card" + i });
        SpriteManager avatars = Add<SpriteManager>("SpriteManager", canvas);
        // Twelve avatars named avatar0 through avatar11, numbered from 0, unlike the lobby's
        // avatar1 to avatar6.
        for (int i = 0; i < 12; i++) avatars.avatars.Add(new Sprite { name = "avatar" + i });

        GameObject table = Obj("Table", canvas);
        TableUI ui = table.AddComponent<TableUI>();
        GameplaySfsEvents events = table.AddComponent<GameplaySfsEvents>();
        events.loadingIndicator = loading;
        table.AddComponent<GameplayDataDistribution>();
        ui.tableMidPosition = Obj("Middle", table).transform;
        ui.tableNameText = Label("TableName", table);
        ui.sesionIdText = Label("Session", table);
        // One seat layout and one seat picker per table size from 2 to 6, which makes 20 seats and
        // 20 picker buttons in all. Both containers of each pair are created with the false
        // argument.
        for (int n = 2; n <= 6; n++)
        {
            GameObject seats = Obj("Seats" + n, table, false);
            GameObject select = Obj("SelectSeats" + n, table, false);
            for (int i = 0; i < n; i++)
            {
                Seat(seats, i, n);
                // The copy is needed because a for loop shares one i across all lambdas. Without
                // it, every button would call RequestJoinIn with n, the value i holds once the
                // loop ends.
                int seat = i;
                Btn("Seat" + i, select, () => events.RequestJoinIn(seat));
            }
            // Field names are built from n: for n = 3 this sets seatContainorOfThree,
            // selectSeatContainorOfThree and player3Pos.
            Set(ui, "seatContainorOf" + seatCounts[n], seats);
            Set(ui, "selectSeatContainorOf" + seatCounts[n], select);
            Set(ui, "player" + n + "Pos", seats.transform);
        }

        DealCard deal = Add<DealCard>("DrawPopUp", table);
        deal.firstCard = Add<Image>("FirstCard", deal.gameObject);
        deal.lastCard = Add<Image>("LastCard", deal.gameObject);
        deal.drawButton = Btn("Draw", deal.gameObject, deal.OnDrawClick);
        deal.holdButton = Btn("Hold", deal.gameObject, deal.OnHoldClick);
        // The draw popup's object is what TableUI gets as drawDealtPopUp.
        ui.drawDealtPopUp = deal.gameObject;

        BetPanel bet = Add<BetPanel>("BetPanel", table);
        bet.minText = Label("Min", bet.gameObject);
        bet.maxText = Label("Max", bet.gameObject);
        bet.amountInput = Field("Amount", bet.gameObject);
        bet.noteText = Label("Note", bet.gameObject);
        Btn("Bet", bet.gameObject, bet.OnBetClick);
        Btn("Pot", bet.gameObject, bet.OnPotClick);

        BuyInPopUp buyIn = Add<BuyInPopUp>("BuyInPopUp", table);
        buyIn.minText = Label("Min", buyIn.gameObject);
        buyIn.maxText = Label("Max", buyIn.gameObject);
        buyIn.balanceText = Label("Balance", buyIn.gameObject);
        buyIn.amountInput = Field("Amount", buyIn.gameObject);
        buyIn.autoRebuyToggle = Add<Toggle>("AutoRebuy", buyIn.gameObject);
        buyIn.noteText = Label("Note", buyIn.gameObject);
        Btn("BuyIn", buyIn.gameObject, buyIn.OnBuyInClick);
        // Cancel calls the static BuyInPopUp.DeactivatePopUp rather than a method on this
        // instance.
        Btn("Cancel", buyIn.gameObject, BuyInPopUp.DeactivatePopUp);

        ui.inSufficentBalancePopUp = Obj("InsufficientBalance", table, false);
        ui.inSufficentBalanceText = Label("Message", ui.inSufficentBalancePopUp);
        Btn("OK", ui.inSufficentBalancePopUp, () => ui.inSufficentBalancePopUp.SetActive(false));
        ui.invalidBet = Obj("InvalidBet", table, false);
        ui.inValidBetText = Label("Message", ui.invalidBet);
        Btn("OK", ui.invalidBet, () => ui.invalidBet.SetActive(false));
        // The invalid-bet popup offers OK, which only hides it, and Leave, which calls
        // OnLeaveRoomAtInvalid.
        Btn("Leave", ui.invalidBet, ui.OnLeaveRoomAtInvalid);

        ChatInput chat = Add<ChatInput>("Chat", table);
        chat.messageInput = Field("Message", chat.gameObject);
        Btn("Send", chat.gameObject, chat.OnSendClick);

        // Leave goes straight to ExitToLobby, while Back only shows ExitPopUp, whose Yes calls
        // ExitYes.
        Btn("Leave", table, events.ExitToLobby);
        ui.ExitPopUp = Obj("ExitPopUp", canvas, false);
        Btn("Yes", ui.ExitPopUp, ui.ExitYes);
        Btn("No", ui.ExitPopUp, () => ui.ExitPopUp.SetActive(false));
        Btn("Back", table, () => ui.ExitPopUp.SetActive(true));
        // The Gameplay scene gets its own popup and Reconnection through the same helper the lobby
        // uses.
        ui.connectionLostPopUp = ConnectionLostPopUp(canvas, loading);
    }

    /// <summary>What both Shan scenes hold: the message popup and the forced-logout watch; returns the loading indicator.</summary>
    static LoadingIndicator ShanCommon(GameObject canvas)
    {
        MessagePopUp message = Add<MessagePopUp>("MessagePopUp", canvas);
        message.messageText = Label("Message", message.gameObject);
        Add<SkipOutPlayer>("SkipOutPlayer", canvas);
        // Without the includeInactive argument the search skips inactive objects, unlike the Login
        // scene's call, which passes true.
        return canvas.GetComponentInChildren<LoadingIndicator>();
    }

    /// <summary>The lost-connection popup, whose Retry reconnects to the zone and room the scene recorded.</summary>
    static GameObject ConnectionLostPopUp(GameObject canvas, LoadingIndicator loading)
    {
        GameObject popUp = Obj("ConnectionLost", canvas, false);
        // Each call creates a new Reconnection under the canvas, tied to this popup and the given
        // indicator.
        Reconnection reconnection = Add<Reconnection>("Reconnection", canvas);
        reconnection.popup = popUp;
        reconnection.loadingIndicator = loading;
        Label("Message", popUp, "Connection lost");
        Btn("Retry", popUp, reconnection.OnRetryClick);
        Btn("Exit", popUp, reconnection.OnExitClick);
        return popUp;
    }

    /// <summary>Seat i of a table of n: name, amount, avatar, three card faces, three card backs and their slots, and the badges.</summary>
    static void Seat(GameObject parent, int i, int n)
    {
        PlayerSeat seat = Add<PlayerSeat>("Seat" + i, parent, false);
        GameObject go = seat.gameObject;
        // Seats are spread evenly around an ellipse with radii 300 and 200. For n = 4, i = 1 gives
        // angle π/2 and a position of about (0, 200), and i = 2 gives π and (-300, 0).
        float angle = Mathf.PI * 2 * i / n;
        go.transform.localPosition = new Vector3(Mathf.Cos(angle) * 300, Mathf.Sin(angle) * 200, 0);
        seat.playerPos = go.transform;
        seat.playerNameText = Label("Name", go);
        seat.playerAmountText = Label("Amount", go);
        seat.playerAvatarImage = Add<Image>("Avatar", go);
        seat.playerShowCards = Obj("Cards", go);
        seat.playerHideCards = Obj("CardBacks", go);
        seat.playerHideCardPos = Obj("CardSlots", go).transform;
        // Each seat gets three card faces and three backs. Its slots sit 30 apart on x and 60
        // below the seat: (0,-60), (30,-60) and (60,-60).
        for (int c = 0; c < 3; c++)
        {
            Add<Image>("Card" + c, seat.playerShowCards, false);
            Add<Image>("Back" + c, seat.playerHideCards, false);
            Obj("Slot" + c, seat.playerHideCardPos.gameObject).transform.localPosition = new Vector3(30 * c, -60, 0);
        }
        seat.bankerObject = Obj("Banker", go, false);
        seat.turnTimer = Obj("TurnTimer", go, false);
        seat.turnTimer.AddComponent<Image>();
        // The turn timer object carries both an Image and a TurnTimer component.
        seat.turnTimer.AddComponent<TurnTimer>();
        seat.playerBetAnimObject = Obj("Coins", go, false);
        seat.betAnimObjectText = Label("Text", seat.playerBetAnimObject);
        seat.playerBetStatusObject = Obj("Bet", go, false);
        seat.playerBetAmountText = Label("Text", seat.playerBetStatusObject);
        seat.winnerObject = Obj("Winner", go, false);
        seat.winnerScoreText = Label("Score", go);
        seat.messagePopUp = Obj("Bubble", go, false);
        seat.messageText = Label("Text", seat.messagePopUp);
        seat.payoutObject = Obj("Payout", go, false);
        // The payout badge's label is not kept in any field.
        Label("Text", Obj("Badge", seat.payoutObject));
        seat.headerStatus = Obj("Header", go, false);
        Label("Text", seat.headerStatus);
    }
}
