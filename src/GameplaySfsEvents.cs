/*
 * Connects a card table scene to the SmartFoxServer client. On enable it joins the current table
 * room, and it sends seat buy-in, bet, deal/draw and chat requests. OnExtensionResponseRecieved
 * dispatches each incoming extension command by name to a Handle method. That method copies the
 * payload into the matching nested static class and then raises a static event, so UI scripts read
 * those static fields from inside their handlers instead of receiving arguments. HandleInfo sets
 * roomName from the table name, and six handlers drop responses whose roomName differs, so an Info
 * response must arrive before their data is accepted. Coroutines watch internet access and the
 * server connection, log in again and rejoin the table, or fall back to the login scene after a
 * time limit.
 */
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameplaySfsEvents : MonoBehaviour
{
    /// <summary>
    /// Every event below is raised by its handler with a direct call and no null check, so at least
    /// one subscriber must be attached whenever the matching server command or button action
    /// arrives.
    /// </summary>
    public static event System.Action OnInfoAssigned;//event which recieved call back to set data to game and table info UI
    public static event System.Action OnBalanceInfoAssigned;//event which recieved call back to set balance info of player when he joins  in 
    public static event System.Action OnPlayersInfoAssigned;//event which recieved call back to set data to player details UI
    public static event System.Action OnDealCardAssigned;//call back for dealcards
    public static event System.Action OnBettingTurnAssigned;//event which recieved call back to manage turns for betting
    public static event System.Action OnPlayeCardAssigned;//event which recieved call back to set data to player cards
    public static event System.Action OnWinnerAssigned;//event which recieved call back to set winner win looses
    public static event System.Action OnBankerInfoAssigned;//event which recieved call back to set Banker info to banker
    public static event System.Action OnDrawCardDealtAssigned;//event which recieved call back to set Card dealt Info
    public static event System.Action OnPlayerBetAssigned;//event which recieved call back to set players bet info
    public static event System.Action OnPlayerOpenCardAssigned;//event which recieved call back to set players open cards
    public static event System.Action OnPlayerAutoDrawCardAssigned;//event which recieved call back to set auto draw card info
    public static event System.Action OnPlayerCardDistributionAssigned;//event which recieved call back to distribute cards
    public static event System.Action OnGameRestartAssigned;//event which recieved call back to reset game
    public static event System.Action OnPlayerDrawCardAssigned;//event which recieved call back to set draw info
    public static event System.Action OnPlayerCardTypeAssigned;//event which recieved call back to card type info
    public static event System.Action OnPlayerMessageRecieved;//event which recieved call back to chat message info
    public static event System.Action OnBankerWarningAssigned;//event which recieved call back to banker warning info
    public static event System.Action OnUpdateAmountAssigned;//event which recieved call back to update amount of a user
    public static event System.Action OnGameAndPlayersInfoAssigned;//event which recieved call back to load game and players info
    public static event System.Action OnEnablePlayerCard;//event which recieved call back to enable card part of the ui

    /// <summary>
    /// Shows named background steps: "join" while the first room join is pending, and "reCon_g"
    /// while the connection or internet is being restored.
    /// </summary>
    public LoadingIndicator loadingIndicator;
    
    /// <summary>
    /// Set only by HandleInfo from the "tableName" key. It is compared against each response's
    /// "roomName" in the filtered handlers. It starts empty, so those handlers accept nothing until
    /// Info has arrived (unless a response carries an empty roomName). Being static, it keeps its
    /// value across instances of this component.
    /// </summary>
    public static string roomName = string.Empty;
    /// <summary>
    /// Seat chosen by the instance RequestJoinIn(int) and later read by the static
    /// RequestJoinIn(double). The seat must therefore be picked before the buy-in amount is sent;
    /// until then it holds -1.
    /// </summary>
    static int seatNumber_ = -1;
    /// <summary>
    /// Written only by ConnectToInternet_c. True after a failed poll, it tells the next successful
    /// poll to start server reconnection instead of just polling again.
    /// </summary>
    private bool internetLost;

    #region data sent from server
    public static class LoadInfoData//loading data from server when a user joins in 
    {
        public static string tableName;

        public static int gameTableId;

        public static string moneyType;

        public static int maxPlayer;

        public static int bettingTimer;

        public static int seatHoldTime;

        public static int gameId;

        public static double bankerPotAmount;

        public static double minBuyIn;

        public static double maxBuyIn;

        public static string bankerName;

        public static string[] playersName;

        public static double[] playerBets;

        public static int[] playerId;

        public static double[] playerAmount;

        public static string[] playerAvatar;

        public static bool[] playerType;
        
        public static string sessionId;

        public static bool cardDistributed;
        public static string[] openCardPlayers;
        public static string[] autoDrawCardPlayers;
        public static string[] cardDealPlayers;
        public static string[] playerOpenCards;

    }

    public static class LoadBalanceInfo{
        public static bool lowBalance;

        public static double userAmount;

        public static double minAmount;

        public static double maxAmount;
    }

    /// <summary>
    /// Filled by the "PlayersInfo" command, but only when its status is true and its roomName
    /// matches roomName.
    /// </summary>
    public static class LoadPlayersInfo
    {
        public static bool gameRestarted;
        public static bool cardDistributed;

        public static string[] playerName;

        public static bool[] playerType;

        public static int[] playerId;

        public static double[] playerAmount;

        public static string[] playerAvatar;

        public static int[] reservedSeats;
        public static string[] reservedSeatUser;
        public static double[] playerBets;

        public static string sessionId;
    }

    /// <summary>
    /// Filled by the "BankerInfo" command; bankerWarning is not written by HandleBankerInfo, which
    /// reads only the name and pot.
    /// </summary>
    public static class LoadBankerData
    {
        public static string bankerName;

        public static double bankerPot;

        public static int bankerWarning;
    }

    /// <summary>
    /// Filled by the "DealCard" response; each field is written only when its key is present, and
    /// isDraw is not read from the response here.
    /// </summary>
    public static class LoadDealCardData{
        public static bool cardDealStatus;
        public static string message;
        public static int isDraw;
    }

    /// <summary>
    /// Filled by the "CardDealTurn" command; dealPlayers, drawStatus and holdStatus are stored as
    /// separate arrays from the same response.
    /// </summary>
    public static class LoadCardDealtData{
        public static bool cardDeal;
        public static string[] dealPlayers;
        public static bool[] drawStatus;
        public static bool[] holdStatus;
    }
    
    /// <summary>
    /// Filled by the "BetTurn" command, with playerName taken from the "betPlayers" key.
    /// </summary>
    public static class LoadBettingTimer{
        public static double[] minBet;
        public static double[] maxBet;
        public static string[] playerName;
    }

    public static class LoadPlayerCardData{
        public static string[] playerCards;
        public static string[] playersName;
    }

    /// <summary>
    /// Filled by the "Winner" command when its roomName matches; winLooseAmount comes from the
    /// "winLossAmount" key.
    /// </summary>
    public static class LoadWinnerData{
        public static string[] winner;
        public static string[] playerName;
        public static string[] winLoss;
        public static int[] scores;
        public static string[] playerCards;
        public static double bankerPot;
        public static int[] payoutValue;
        public static string[] winnerName;
        public static double[] winAmount;
        public static double[] winLooseAmount;

    }

    /// <summary>
    /// Filled by "PlayerDrawCard" after the room check; cards is a single string, not an array.
    /// </summary>
    public static class LoadPLayerDrawCardData{
        public static string drawCardPlayer;
        public static string cards;
        public static string roomName;
        public static string cardType;
    }

    /// <summary>
    /// Filled by "PlayerAutoDrawCard"; card is read from the "cards" key.
    /// </summary>
    public static class LoadPlayerAutoCardDraw{
        public static string drawCardPlayer;
        public static string card;
        public static string roomName;
    }

    /// <summary>
    /// Filled by the "PlayerBet" command that reports a bet to the table, not by the "BetPlaced"
    /// reply to this client's own bet.
    /// </summary>
    public static class LoadPlayerBetData{
        public static double bet;
        public static int placedBy;
        public static string placedByName;
        public static string[] playerName;
        public static double[] playersAmount;
        public static double[] playerBets;
    }

    /// <summary>
    /// Filled by "PlayerOpenCards" after the room check; the cards arrive as an int array, while
    /// other card payloads are strings.
    /// </summary>
    public static class LoadPlayerOpenCard{
        public static string playerName;
        public static int[] playerCards;
        public static string roomName;
        public static string cardType;
    }

    public static class LoadCardDistributeData{
        public static string[] cards;
        public static string[] playerName;
        public static string roomName;
    }

    public static class LoadPlayerCardType{
        public static string cardType;
        public static int placedBy;
        public static string placeByName;
    }

    public static class LoadMessageData{
        public static string SenderName;
        public static string message;
    }

    /// <summary>
    /// Filled by the "BankerWarning" command, separate from LoadBankerData.
    /// </summary>
    public static class BankerWarning{
        public static int bankerWarning;
        public static string bankerName;
    }

    /// <summary>
    /// Filled by the "UpdateAmountOfUser" command with player balances and the banker pot.
    /// </summary>
    public static class LoadUpdateAmountOfUser{
        public static string[] playerName;
        public static double[] playerAmount;
        public static double bankerPot;
    }

    /// <summary>
    /// Filled by "GameAndPlayersInfo" only when its status is true; unlike LoadInfoData, it keeps
    /// roomName and tableName as separate values.
    /// </summary>
    public static class LoadGameAndPlayersInfo{
        public static string[] playerName;
        public static int[] playerId;
        public static bool[] playerType;
        public static string[] playerAvatar;
        public static string roomName;
        public static string tableName;
        public static string sessionId;
        public static double[] playerAmount;
        public static bool cardDistributed;
        public static double[] playerBet;


    }

    #endregion
    /// <summary>
    /// Subscribes to the server and button events before joining, so no response to the join can
    /// arrive before its handler is attached.
    /// </summary>
    private void OnEnable()
    {
        SFS.ExtensionResponseReceived += OnExtensionResponseRecieved;
        SFS.PublicMessageReceived += PublicMessageRecieved;
        SFS.ConnectionToServerLost += OnConnectionLost;
        DealCard.OnHoldbuttonClick += DealCardRequest;
        BetPanel.OnBetButtonClick += OnBetPlaced;
        BetPanel.OnPotButtonClick += OnBetPlaced;
        DealCard.OnDrawbuttonClick += DealCardRequest;
        JoinTable();
    }

    /// <summary>
    /// Removes every subscription made in OnEnable; the events are static, so a handler left
    /// attached would keep referencing this component after it is disabled or destroyed.
    /// </summary>
    private void OnDisable()
    {
        SFS.ExtensionResponseReceived -= OnExtensionResponseRecieved;
        SFS.PublicMessageReceived -= PublicMessageRecieved;
        SFS.ConnectionToServerLost -= OnConnectionLost;
        DealCard.OnHoldbuttonClick -= DealCardRequest;
        BetPanel.OnBetButtonClick -= OnBetPlaced;
        BetPanel.OnPotButtonClick -= OnBetPlaced;
        DealCard.OnDrawbuttonClick -= DealCardRequest;
    }

    /// <summary>
    /// Records the zone and table for the Reconnection class, then joins the room. On success it
    /// clears "join" and asks for the balance; the balance reply then flows through
    /// HandleBalanceInfo. On failure it shows a popup and loads the lobby scene after
    /// Delayed.Function's delay of 2.
    /// </summary>
    void JoinTable()
    {
        Reconnection.zoneToJoin = GameStatics.GameZone;
        Reconnection.roomToJoin = GameStatics.currentRunningTable;
        loadingIndicator.AddProccess("join", "joining table");
        SFS.JoinRoom(GameStatics.currentRunningTable, room =>{
            loadingIndicator.RemoveProccess("join");
            GetBalanceInfo();
            Debug.Log("Room joined successfully!!");
        }, error =>{
            Debug.Log("Error while joining room!!");
            MessagePopUp.Show("Table Data Fetching Error!", true);
            Delayed.Function(() => {
                SceneManager.LoadSceneAsync(GameStatics.LobbyScene);
            },2);
        });
    }

    /// <summary>
    /// First step of taking a seat: remembers the seat and opens the buy-in popup; the request
    /// itself is sent later by the static overload once an amount is chosen.
    /// </summary>
    public void RequestJoinIn(int seatnumber)
    {
        seatNumber_ = seatnumber;
        BuyInPopUp.ActivatePopUp();
        Debug.Log("sending join in request!");
    }

    #region GameResponseMethods

    /// <summary>
    /// Sends the "JoinIn" request with the seat stored by the other overload, the popup's
    /// auto-rebuy flag and the buy-in amount; latitude and longitude are always sent as 0. The
    /// reply is handled by HandleJoinIn.
    /// </summary>
    public static void RequestJoinIn(double amount)
    {
        SFSObject sendObject = new SFSObject();
        sendObject.PutInt("seatNumber", seatNumber_);
        sendObject.PutBool("autoRebuy", BuyInPopUp.isAutoCheck);
        sendObject.PutDouble("amountForGame", amount);
        sendObject.PutUtfString("deviceId", SystemInfo.deviceType.ToString());
        sendObject.PutDouble("latitude", 0);
        sendObject.PutDouble("longitude", 0);

        SFS.SendExtensionRequest("JoinIn", sendObject);
    }

    /// <summary>
    /// Dispatches on the command name alone; an unknown command is ignored. The room argument is
    /// not consulted, so table filtering happens inside the handlers that compare roomName.
    /// </summary>
    void OnExtensionResponseRecieved(string cmd, SFSObject dataObject, Room room)
    {
        switch (cmd)
        {
            case "Info": HandleInfo(dataObject); break;
            case "BalanceInfo": HandleBalanceInfo(dataObject); break;
            case "JoinIn": HandleJoinIn(dataObject); break;
            case "PlayersInfo": HandlePlayersInfo(dataObject); break;
            case "DealCard": HandleDealCard(dataObject); break;
            case "PlayerCards": HandlePlayerCard(dataObject); break;
            case "Winner": HandleWinner(dataObject); break;
            case "BetTurn": HandleBettingTimer(dataObject); break;
            case "BankerInfo": HandleBankerInfo(dataObject); break;
            case "CardDealTurn": HandleCardDealt(dataObject); break;
            case "BetPlaced": HandleBetPlaced(dataObject); break;
            case "PlayerBet": HandlePlayerBet(dataObject); break;
            case "GameRestarted": HandleGameRestart(dataObject); break;
            case "CardDistribution": HandleCardDistribution(dataObject); break;
            case "PlayerOpenCards": HandlePlayerOpenCards(dataObject); break;
            case "PlayerAutoDrawCard": HandlePlayerAutoCardDraw(dataObject); break;
            case "PlayerDrawCard": HandlePlayerDrawCard(dataObject); break;
            case "PlayerCardType": HandlePlayerCardType(dataObject); break;
            case "UpdateAmountOfUser": HandleUpdateAmountOfUser(dataObject); break;
            case "BankerWarning": HandleBankerWarning(dataObject); break;
            case "GameAndPlayersInfo": HandleGameAndPlayersInfo(dataObject); break;
            case "GameSession": HandleSession(dataObject); break;
        }
    }

    /// <summary>
    /// Updates the session label only for a non-empty sessionId, so an empty value leaves the
    /// previous text on screen.
    /// </summary>
    void HandleSession(SFSObject dataObject){
        if(!string.IsNullOrEmpty(dataObject.GetUtfString("sessionId"))){
            TableUI.instance.sesionIdText.text = dataObject.GetUtfString("sessionId");
        }
        
    }

    /// <summary>
    /// Stores and raises the event only when status is true; a false status leaves the previous
    /// LoadGameAndPlayersInfo values and raises nothing.
    /// </summary>
    void HandleGameAndPlayersInfo(SFSObject dataObject){
        if (dataObject.GetBool("status"))
        {
            LoadGameAndPlayersInfo.playerName = dataObject.GetUtfStringArray("playersName");
            LoadGameAndPlayersInfo.playerId = dataObject.GetIntArray("playersID");
            LoadGameAndPlayersInfo.playerType = dataObject.GetBoolArray("playerType");
            LoadGameAndPlayersInfo.playerAvatar = dataObject.GetUtfStringArray("playersAvtar");
            LoadGameAndPlayersInfo.sessionId = dataObject.GetUtfString("sessionId");
            LoadGameAndPlayersInfo.roomName = dataObject.GetUtfString("roomName");
            LoadGameAndPlayersInfo.tableName = dataObject.GetUtfString("tableName");
            LoadGameAndPlayersInfo.playerBet = dataObject.GetDoubleArray("playerBets");
            LoadGameAndPlayersInfo.playerAmount = dataObject.GetDoubleArray("playersAmount");
            LoadGameAndPlayersInfo.cardDistributed = dataObject.GetBool("cardDistributed");
            OnGameAndPlayersInfoAssigned();
        }
    }

    /// <summary>
    /// No room check is made here, so any "UpdateAmountOfUser" response replaces the stored
    /// balances.
    /// </summary>
    public void HandleUpdateAmountOfUser(SFSObject dataObject)
    {
        LoadUpdateAmountOfUser.playerName = dataObject.GetUtfStringArray("playersName");
        LoadUpdateAmountOfUser.playerAmount = dataObject.GetDoubleArray("playersAmount");
        LoadUpdateAmountOfUser.bankerPot = dataObject.GetDouble("bankerPot");
        OnUpdateAmountAssigned();
    }

    public void HandlePlayerCardType(SFSObject dataObject)
    {
        LoadPlayerCardType.cardType = dataObject.GetUtfString("cardType");
        LoadPlayerCardType.placedBy = dataObject.GetInt("placedBy");
        LoadPlayerCardType.placeByName = dataObject.GetUtfString("placedByName");
        OnPlayerCardTypeAssigned();
    }

    /// <summary>
    /// Responses for another table are dropped before any field is written, so the stored draw data
    /// and the event only ever refer to the table named by roomName.
    /// </summary>
    public void HandlePlayerDrawCard(SFSObject dataObject)
    {
        if (roomName != dataObject.GetUtfString("roomName"))
            return;

        LoadPLayerDrawCardData.drawCardPlayer = dataObject.GetUtfString("drawCardPlayer");
        LoadPLayerDrawCardData.cards = dataObject.GetUtfString("cards");
        LoadPLayerDrawCardData.roomName = dataObject.GetUtfString("roomName");
        LoadPLayerDrawCardData.cardType = dataObject.GetUtfString("cardType");
        OnPlayerDrawCardAssigned();
    }

    /// <summary>
    /// Unlike the draw-card handler, this one does not compare roomName; it stores whatever room
    /// the message names and raises the event.
    /// </summary>
    public void HandlePlayerAutoCardDraw(SFSObject dataObject)
    {
        LoadPlayerAutoCardDraw.drawCardPlayer = dataObject.GetUtfString("drawCardPlayer");
        LoadPlayerAutoCardDraw.card = dataObject.GetUtfString("cards");
        LoadPlayerAutoCardDraw.roomName = dataObject.GetUtfString("roomName");
        OnPlayerAutoDrawCardAssigned();
    }

    public void HandlePlayerOpenCards(SFSObject dataObject)
    {
        if (roomName != dataObject.GetUtfString("roomName"))
            return;

        LoadPlayerOpenCard.playerName = dataObject.GetUtfString("playersName");
        LoadPlayerOpenCard.playerCards = dataObject.GetIntArray("cards");
        LoadPlayerOpenCard.roomName = dataObject.GetUtfString("roomName");
        LoadPlayerOpenCard.cardType = dataObject.GetUtfString("cardType");
        OnPlayerOpenCardAssigned();
    }

    public void HandleCardDistribution(SFSObject dataObject)
    {
        if (roomName != dataObject.GetUtfString("roomName"))
            return;

        LoadCardDistributeData.cards = dataObject.GetUtfStringArray("cards");
        LoadCardDistributeData.playerName = dataObject.GetUtfStringArray("playerNames");
        LoadCardDistributeData.roomName = dataObject.GetUtfString("roomName");
        OnPlayerCardDistributionAssigned();
    }

    /// <summary>
    /// Carries no data into static state; subscribers reset their own UI on this event.
    /// </summary>
    public void HandleGameRestart(SFSObject dataObject)
    {
        OnGameRestartAssigned();
    }

    public void HandlePlayerBet(SFSObject dataObject)
    {
        LoadPlayerBetData.bet = dataObject.GetDouble("bet");
        LoadPlayerBetData.placedBy = dataObject.GetInt("placedBy");
        LoadPlayerBetData.placedByName = dataObject.GetUtfString("placedByName");
        LoadPlayerBetData.playerName = dataObject.GetUtfStringArray("playersName");
        LoadPlayerBetData.playersAmount = dataObject.GetDoubleArray("playersAmount");
        LoadPlayerBetData.playerBets = dataObject.GetDoubleArray("playerBets");
        OnPlayerBetAssigned();
    }

    /// <summary>
    /// Reply to this client's OnBetPlaced request: the bet panel is hidden only on success, and a
    /// false betStatus changes nothing.
    /// </summary>
    public void HandleBetPlaced(SFSObject dataObject)
    {
        if (dataObject.GetBool("betStatus"))
        {
            BetPanel.ActivateDeactivateBetPanel(false);
        }
    }

    /// <summary>
    /// Stores the "CardDealTurn" state unconditionally and raises OnDrawCardDealtAssigned.
    /// </summary>
    public void HandleCardDealt(SFSObject dataObject)
    {
        LoadCardDealtData.cardDeal = dataObject.GetBool("cardDeal");
        LoadCardDealtData.dealPlayers = dataObject.GetUtfStringArray("dealPlayers");
        LoadCardDealtData.drawStatus = dataObject.GetBoolArray("drawStatus");
        LoadCardDealtData.holdStatus = dataObject.GetBoolArray("holdStatus");
        OnDrawCardDealtAssigned();
    }
    //call function  for playing draw
    public void DealCardRequest(int option)
    {
        if(option == 0){
            OnEnablePlayerCard();
            TableUI.instance.drawDealtPopUp.SetActive(false);
        }else{
            DealCard.OnDisableDrawAndHold(false);
        }
        
        SFSObject sendObject = new SFSObject();
        sendObject.PutInt("isDraw", option);
        sendObject.PutUtfString("deviceId", SystemInfo.deviceType.ToString());
        sendObject.PutDouble("latitude", 0);
        sendObject.PutDouble("longitude", 0);
        SFS.SendExtensionRequest("DealCard", sendObject);
    }

    void HandleBankerInfo(SFSObject dataObject)
    {
        LoadBankerData.bankerName = dataObject.GetUtfString("bankerName");
        LoadBankerData.bankerPot = dataObject.GetDouble("bankerPot");
        OnBankerInfoAssigned();
    }

    void HandleBankerWarning(SFSObject dataObject)
    {
        BankerWarning.bankerWarning = dataObject.GetInt("bankerWarning");
        BankerWarning.bankerName = dataObject.GetUtfString("bankerName");
        OnBankerWarningAssigned();
    }

    /// <summary>
    /// Drops results for another table. Otherwise it replaces every LoadWinnerData field from one
    /// response before raising the event, so subscribers see a consistent set.
    /// </summary>
    public void HandleWinner(SFSObject dataObject)
    { 
        if (roomName != dataObject.GetUtfString("roomName"))
            return;

        LoadWinnerData.winner = dataObject.GetUtfStringArray("winner");
        LoadWinnerData.playerName = dataObject.GetUtfStringArray("playerName");
        LoadWinnerData.winLoss = dataObject.GetUtfStringArray("winLoss");
        LoadWinnerData.scores = dataObject.GetIntArray("scores");
        LoadWinnerData.playerCards = dataObject.GetUtfStringArray("playerCards");
        LoadWinnerData.bankerPot = dataObject.GetDouble("bankerPot");
        LoadWinnerData.payoutValue = dataObject.GetIntArray("payoutValue");
        LoadWinnerData.winnerName = dataObject.GetUtfStringArray("winnerName");
        LoadWinnerData.winAmount = dataObject.GetDoubleArray("winAmount");
        LoadWinnerData.winLooseAmount = dataObject.GetDoubleArray("winLossAmount");
        OnWinnerAssigned();
    }

    public void HandleBettingTimer(SFSObject dataObject)
    {
        LoadBettingTimer.minBet = dataObject.GetDoubleArray("minBet");
        LoadBettingTimer.maxBet = dataObject.GetDoubleArray("maxBet");
        LoadBettingTimer.playerName = dataObject.GetUtfStringArray("betPlayers");
        OnBettingTurnAssigned();
    }

    /// <summary>
    /// Room check first. For example, with roomName "T1", a "PlayerCards" response naming "T2"
    /// returns here, and the cards shown stay unchanged.
    /// </summary>
    public void HandlePlayerCard(SFSObject dataObject)
    { 
        if (roomName != dataObject.GetUtfString("roomName"))
            return;

        LoadPlayerCardData.playerCards = dataObject.GetUtfStringArray("cards");
        LoadPlayerCardData.playersName = dataObject.GetUtfStringArray("playerNames");
        OnPlayeCardAssigned();
    }

    /// <summary>
    /// Sent with an empty object after a successful room join; the reply is the "BalanceInfo"
    /// command.
    /// </summary>
    public void GetBalanceInfo(){
        SFSObject sendObject = new SFSObject();
        SFS.SendExtensionRequest("BalanceInfo", sendObject);
    }

    /// <summary>
    /// Each key is optional: a missing key leaves the value from the previous DealCard response in
    /// place, and the event is raised either way.
    /// </summary>
    public void HandleDealCard(SFSObject dataObject)
    {
        if(dataObject.ContainsKey("cardDealStatus")){
            LoadDealCardData.cardDealStatus = dataObject.GetBool("cardDealStatus");
        }

        if(dataObject.ContainsKey("message")){
            LoadDealCardData.message = dataObject.GetUtfString("message");
        }
        
        OnDealCardAssigned();
    }
    //request while placing a bet
    public void OnBetPlaced(double betAmount)
    {
        SFSObject sendObject = new SFSObject();
        sendObject.PutDouble("betAmt", betAmount);
        sendObject.PutUtfString("deviceId", SystemInfo.deviceType.ToString());
        sendObject.PutDouble("latitude", 0);
        sendObject.PutDouble("longitude", 0);
        SFS.SendExtensionRequest("BetPlaced", sendObject);
    }

    /// <summary>
    /// Three outcomes: status and authenticationStatus both true closes the balance popup and the
    /// buy-in popup and hides every seat selector; status true with authenticationStatus false does
    /// nothing; status false shows the server's message in the insufficient balance popup.
    /// </summary>
    public void HandleJoinIn(SFSObject dataObject)
    {
        if (dataObject.GetBool("status"))
        {
            if (dataObject.GetBool("authenticationStatus"))
            {
                if (TableUI.instance.inSufficentBalancePopUp.activeSelf)
                    TableUI.instance.inSufficentBalancePopUp.SetActive(false);
                BuyInPopUp.DeactivatePopUp();
                for (int i = 0; i < TableUI.instance.selectSeatContainor.transform.childCount; i++)
                {
                    TableUI.instance.selectSeatContainor.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
        else
        {
            TableUI.instance.inSufficentBalanceText.text = dataObject.GetUtfString("message");
            TableUI.instance.inSufficentBalancePopUp.SetActive(true);
        }
    }

    /// <summary>
    /// The label uses the "roomName" key here. Since roomName was taken from Info's "tableName", it
    /// shows the same name HandleInfo wrote. The label is updated after the room check even when
    /// status is false.
    /// </summary>
    public void HandlePlayersInfo(SFSObject dataObject)
    {
        if (roomName != dataObject.GetUtfString("roomName"))
            return;

        if ((TableUI.instance.tableNameText != null))
        {
            TableUI.instance.tableNameText.text = "Id: " + dataObject.GetUtfString("roomName");
        }

        if (dataObject.GetBool("status"))
        {
            Debug.Log("assigning playersInfo");

            LoadPlayersInfo.gameRestarted = dataObject.GetBool("gameRestarted");
            LoadPlayersInfo.cardDistributed = dataObject.GetBool("cardDistributed");
            LoadPlayersInfo.playerName = dataObject.GetUtfStringArray("playersName");
            LoadPlayersInfo.playerType = dataObject.GetBoolArray("playerType");
            LoadPlayersInfo.playerId = dataObject.GetIntArray("playersID");
            LoadPlayersInfo.playerAmount = dataObject.GetDoubleArray("playersAmount");
            LoadPlayersInfo.playerAvatar = dataObject.GetUtfStringArray("playersAvtar");
            LoadPlayersInfo.reservedSeats = dataObject.GetIntArray("resevedSeats");
            LoadPlayersInfo.reservedSeatUser = dataObject.GetUtfStringArray("reservedSeatsUsers");
            LoadPlayersInfo.playerBets = dataObject.GetDoubleArray("playerBets");
            LoadPlayersInfo.sessionId = dataObject.GetUtfString("sessionId");
            OnPlayersInfoAssigned();
        }
    }

    /// <summary>
    /// Raised after the join request's balance call; lowBal and the min and max amounts are stored
    /// for subscribers that set up the buy-in.
    /// </summary>
    public void HandleBalanceInfo(SFSObject dataObject){
        LoadBalanceInfo.lowBalance = dataObject.GetBool("lowBal");
        LoadBalanceInfo.userAmount = dataObject.GetDouble("userAmount");
        LoadBalanceInfo.minAmount = dataObject.GetDouble("minAmount");
        LoadBalanceInfo.maxAmount = dataObject.GetDouble("maxAmount");
        OnBalanceInfoAssigned();
    }

    /// <summary>
    /// Reads every key unconditionally and replaces all of LoadInfoData.
    /// </summary>
    public void HandleInfo(SFSObject dataObject)
    {
        LoadInfoData.tableName = dataObject.GetUtfString("tableName");
        LoadInfoData.gameTableId = dataObject.GetInt("gameTableId");
        LoadInfoData.moneyType = dataObject.GetUtfString("moneyType");
        LoadInfoData.maxPlayer = dataObject.GetInt("maxPlayers");
        LoadInfoData.bettingTimer = dataObject.GetInt("bettingTimer");
        LoadInfoData.seatHoldTime = dataObject.GetInt("bettingTimer");
        LoadInfoData.gameId = dataObject.GetInt("gameId");
        LoadInfoData.bankerPotAmount = dataObject.GetDouble("bankerpotAmount");
        LoadInfoData.minBuyIn = dataObject.GetDouble("minBuyIn");
        LoadInfoData.maxBuyIn = dataObject.GetDouble("maxBuyIn");
        LoadInfoData.bankerName = dataObject.GetUtfString("bankerName");
        LoadInfoData.playersName = dataObject.GetUtfStringArray("playersName");
        LoadInfoData.playerBets = dataObject.GetDoubleArray("playerBets");
        LoadInfoData.playerId = dataObject.GetIntArray("playersID");
        LoadInfoData.playerAmount = dataObject.GetDoubleArray("playersAmount");
        LoadInfoData.playerAvatar = dataObject.GetUtfStringArray("playersAvtar");
        LoadInfoData.playerType = dataObject.GetBoolArray("playerType");
        LoadInfoData.sessionId = dataObject.GetUtfString("sessionId");
        LoadInfoData.cardDistributed = dataObject.GetBool("cardDistributed");
        LoadInfoData.openCardPlayers = dataObject.GetUtfStringArray("openCardPlayers");
        LoadInfoData.autoDrawCardPlayers = dataObject.GetUtfStringArray("autoDrawCardPlayers");
        LoadInfoData.cardDealPlayers = dataObject.GetUtfStringArray("cardDealPlayers");
        LoadInfoData.playerOpenCards = dataObject.GetUtfStringArray("playerOpenCards");


        // Setting roomName here is what lets the room-filtered handlers accept data, so this
        // response has to come before them.
        roomName = dataObject.GetUtfString("tableName");
        if ((TableUI.instance.tableNameText != null))
        {
            TableUI.instance.tableNameText.text = "Id: " + dataObject.GetUtfString("tableName");
        }
       

        OnInfoAssigned();
    }

    #endregion

    /// <summary>
    /// Tells the server extension the user is leaving and then leaves the room. Only a successful
    /// leave loads the lobby scene; on error it only logs, so the user stays at the table.
    /// </summary>
    public void ExitToLobby()
    {
        SFSObject sendObject = new SFSObject();
        SFS.SendExtensionRequest("UserLeavesRoom", sendObject);

        SFS.LeaveRoom(SFS.currentRoom,()=>{
            SceneManager.LoadSceneAsync(GameStatics.ShanLobbyScene);
        },error=>{
            Debug.Log("leave room error!!");
        });
    }

    /// <summary>
    /// Shows the connection lost popup once; a repeat call while it is visible does nothing.
    /// </summary>
    public void OnConnectionLost(string error)
    {
        if (!TableUI.instance.connectionLostPopUp.activeSelf)
            TableUI.instance.connectionLostPopUp.SetActive(true);
    }

    /// <summary>
    /// Runs as a self-restarting monitor. Every 6 seconds it checks the connection, and while
    /// connected it starts a fresh copy of itself. When disconnected, it shows "reCon_g", waits 6
    /// more seconds, then connects, logs in with the stored username and an empty password, and
    /// rejoins the table. A failed connect or login restarts the cycle. The monitor starts again
    /// only after OnJoinRoom, and a failed join leaves the table for the lobby.
    /// </summary>
    IEnumerator SfsConnection()
    {
        yield return new WaitForSeconds(6);
        if (!SFS.connected)
        {
            // The reconnect step is removed before it is added again, so each pass starts from no
            // "reCon_g" entry.
            loadingIndicator.RemoveProccess("reCon_g");
            loadingIndicator.AddProccess("reCon_g", "Reconnecting..");
            Debug.Log(" DisConnected!");
            yield return new WaitForSeconds(6);
            SFS.Connect(() =>
            {
                SFS.Login(UserStatics.username.Value, string.Empty, GameStatics.GameZone, () =>
                {
                    SFS.JoinRoom(GameStatics.currentRunningTable, OnJoinRoom, OnJoinRoomFailure);
                }, error =>
                {
                    StartCoroutine(SfsConnection());
                });
            }, error =>
            {
                StartCoroutine(SfsConnection());
            });
        }
        else
        {
            Debug.Log(" Connected!");
            StartCoroutine(SfsConnection());
        }
        yield return null;
    }

    /// <summary>
    /// Rejoin success: clears the reconnecting indicator and restarts the connection monitor.
    /// </summary>
    void OnJoinRoom(Room room)
    {
        loadingIndicator.RemoveProccess("reCon_g");
        StartCoroutine(SfsConnection());
        

        Debug.Log("room joined successfully!!");
    }

    /// <summary>
    /// A failed rejoin is not retried; the lobby scene is loaded instead.
    /// </summary>
    void OnJoinRoomFailure(string error)
    {
        Debug.Log("unable to join room !! ");
        SceneManager.LoadSceneAsync(GameStatics.LobbyScene);
    }

    #region CHATS
   /// <summary>
   /// Sends a public room message; it comes back to every client through PublicMessageRecieved.
   /// </summary>
   public static void SendChatMessage(string message){
        SFS.SendNewPublicMessage(message);
    }

    /// <summary>
    /// Stores the sender and text without checking the room argument, then raises
    /// OnPlayerMessageRecieved.
    /// </summary>
    public void PublicMessageRecieved(string sender, string message, Room room)
    {
        LoadMessageData.SenderName = sender;
        LoadMessageData.message = message;
        Debug.Log("sender : " + sender);
        Debug.Log("message : " + message);
        OnPlayerMessageRecieved();
    }
    #endregion

    /// <summary>
    /// Loads the login scene directly, unlike OnConnectionLost, which only shows a popup.
    /// </summary>
    public void OnConnectionToServerLost(string error){
         SceneManager.LoadSceneAsync(GameStatics.LoginScene);
    }

    /// <summary>
    /// Polls a public site to detect internet access. internetLost is set while the network is
    /// down. The first successful poll after an outage clears it and starts the server reconnection
    /// and its time limit. Otherwise polling repeats every four seconds.
    /// </summary>
    IEnumerator ConnectToInternet_c()
    {
        // An empty error after the request completes is taken as internet access; any error counts
        // as an outage.
        WWW ping = new WWW("https://www.google.com");

        yield return ping;

        if (string.IsNullOrEmpty(ping.error))
        {
            ping.Dispose();
            Debug.Log("Connected!!");
            yield return new WaitForSeconds(4);
            // On the first success after an outage, the poll loop stops here and hands over to
            // SfsConnection and ReconnectionClock instead of polling again.
            if (internetLost)
            {
                internetLost = false;
                StartCoroutine(SfsConnection());
                StartCoroutine(ReconnectionClock());
            }
            else
            {
                StartCoroutine(ConnectToInternet_c());
            }

        }
        else
        {
            ping.Dispose();
            // An outage clears all GameClock events and shows "reCon_g" before polling again in
            // four seconds.
            internetLost = true;
            GameClock.RemoveAllEvents();
            Debug.Log(" DisConnected!");
            loadingIndicator.RemoveProccess("reCon_g");
            loadingIndicator.AddProccess("reCon_g", "Reconnecting..");
            yield return new WaitForSeconds(4);
            StartCoroutine(ConnectToInternet_c());
        }
    }

    /// <summary>
    /// Limits how long reconnection is shown: t counts 120 seconds of frame time, and the clock
    /// stops as soon as the client is connected and in a room again.
    /// </summary>
    IEnumerator ReconnectionClock()
    {
        Debug.Log("starting clock");
        float clockTime = 120;
        float t = 0;
        while (t < clockTime)
        {
            // Being connected and in a room ends the clock early, clears "reCon_g" and shows no
            // failure popup.
            if (SFS.connected && SFS.currentRoom != null)
            {
                loadingIndicator.RemoveProccess("reCon_g");
                yield break;
            }
            // Time.deltaTime is scaled by Time.timeScale, so the 120 seconds count game time, not
            // real time.
            t += Time.deltaTime;
            Debug.Log("starting clock" + t);
            yield return null;
        }
        // The loop only ends with t at least 120, so clockTime - t is zero or negative and this
        // branch runs. It shows the failure popup and loads the login scene after
        // Delayed.Function's delay of 2.
        if (clockTime - t < 1)
        {
            Debug.Log("perfect!!");
            loadingIndicator.RemoveProccess("reCon_g");
            MessagePopUp.Show("Unable to reconnect!!", true);
            Delayed.Function(() =>
            {
                SceneManager.LoadSceneAsync(GameStatics.LoginScene);
            }, 2);
        }

    }

    /// <summary>
    /// Logs out before disconnecting, so the logout is sent while the connection is still open.
    /// </summary>
    private void OnApplicationQuit()
    {
        SFS.Logout();
        SFS.Disconnect();
    }
}
