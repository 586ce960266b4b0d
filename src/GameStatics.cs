/*
 * Holds app-wide settings as public static fields: server zone names, scene names, room names, win
 * thresholds, special card ids and per-game ids. Because the fields are static and not readonly,
 * one value is shared by all code and survives scene loads, and an assignment anywhere replaces it
 * for every reader. The class derives from MonoBehaviour but declares no instance members or Unity
 * callbacks, so the fields can be read without any object in the scene.
 */
using UnityEngine;

public class GameStatics : MonoBehaviour
{
    public static int gameVersion = 1;
    /// <summary>
    /// Starts null; nothing in this class assigns it.
    /// </summary>
    public static string key;
    /// <summary>
    /// The three tiers ascend, 500, 1000 and 2000, so an amount of 2000 or more also meets the two
    /// lower thresholds; comparing from the largest down picks a single tier.
    /// </summary>
    public static double bigWinThreshold = 500;
    public static double megaWinThreshold = 1000;
    public static double ultraWinThreshold = 2000;

    /// <summary>
    /// Zone names are passed verbatim when connecting or logging in, as Email_registration does
    /// with LoginZone for sign-up and LobbyZone afterwards, so each must match the zone name
    /// configured on the server.
    /// </summary>
    public static string LobbyZone = "prime_lobby";
    public static string LoginZone = "prime_login";
    public static string LobbyRoom = "Lobby";
    public static string TournamentZone = "TC_tour";
    public static string PrivateTableZone = "TC_pvt_Game";
    public static string TripleChanceZone = "Torlerex_TC_Game";
    public static string BlackJackZone = "prime_blackJack";
    public static string BaccaratZone = "Torlerex_Barccart_Game";
    public static string RouletteZone = "Torlerex_roulette_Game";
    public static string ERouletteZone = "Torlerex_Eroulette_Game";
    public static string MRouletteZone = "Torlerex_Miniroulette_Game";
    public static string SlotZone = "Torlerex_Slot";
    public static string AmericanRouletteTimerZone = "American_roulette_Timer";
    public static string EuropeanRouletteTimerZone = "Europian_roulette_Timer";
    public static string MiniRouletteTimerZone = "MiniRoulette_Timer";
    public static string TripleChanceWithoutTimerZone = "Torlerex_TC_Spin";
    /// <summary>
    /// The four special card ids are distinct negative values from -1 down to -4.
    /// </summary>
    public static int WildCardID = -1;
    public static int ScatterCardID = -2;
    public static int BonusCardID = -3;
    public static int JackpotCardID = -4;


    /// <summary>
    /// Scenes are loaded by these names, so each must match a scene in the build; LobbyScene, for
    /// example, is what Email_registration loads after a successful sign-up.
    /// </summary>
    public static string SplashScene = "Splash";
    public static string LoginScene = "Login";
    public static string LobbyScene = "Lobby";
    public static string TripleChanceScene = "TripleChance";
    public static string RouletteScene = "AmericanRoulette";
    public static string BlackJackScene = "BlackJack";
    public static string BaccaratScene = "Baccart";
    public static string SlotScene = "SlotGame";
    public static string EuropeanRouletteScene = "EuropeanRoulette"; 
    public static string AmericanRouletteTimer = "AmericanRouletteTimer";
    public static string EuropeanRouletteTimerScene = "EuropeanRouletteTimer";
    public static string MiniRouletteTimerScene = "MiniRouletteTimer";
    public static string TripleChanceWithoutTimerScene = "TripleChanceTimer";
    /// <summary>
    /// Room name strings. gameRoom below holds the same value as GameRoomTripleChance but is a
    /// separate field, so changing one leaves the other as it was.
    /// </summary>
    public static string GameRoomTripleChance = "tripple_chance";
    public static string GameRoomRoulette = "roulette_game";
    public static string GameRoomBlackJack = "black_jack";
    public static string GameRoomBaccarat = "barccart_game";
    public static string GameRoomTripleChanceSpin = "trippleChance";

    /// <summary>
    /// Sent as "clientId" by the login and social-login requests in GameHandlers.
    /// </summary>
    public static int PermanentClientId = 1;

    public static int PlayerDisconnected;
    public static string PlayerDisconnectedText;

    //Shan
    public static int shanGameId = -1;
    /// <summary>
    /// Like most ids in this class, these start at -1.
    /// </summary>
    public static int shanClientId = -1;
    public static int maxSeatnumber = -1;
    public static string ShanGameScene = "Gameplay";
    public static string gameRoom = "tripple_chance";
    public static string currentRunningTable = string.Empty;


    public static string GameZone = "Shaan_Game";
    public static string ShanLobbyZone = "Shaan_Lobby";
    public static string ShanLobbyScene = "ShanLobby";

    //slot Game
    public static int Fruit_SlotId = -1;
    public static int Jungle_SlotId = -1;
    public static int Frozen_SlotId = -1;
    public static int Arabian_SlotId = -1;
    public static int FootBall_SlotId = -1;


    public static int Fruit_Slot_Client_Id = -1;
    public static int Jungle_Slot_Client_Id = -1;
    public static int Frozen_Slot_Client_Id = -1;
    public static int Arabian_Slot_Client_Id = -1;
    public static int FootBall_Slot_Client_Id = -1;

    //Roulette
    public static int AmericanTimer = -1;
    public static int EuropeanTimer = -1;
    public static int MiniTimer = -1;
    public static int AmericanTimerClientId = -1;
    public static int EuropeanTimerClientId = -1;
    public static int MiniTimerClientId = -1;


    //Roulette Without Timer
    public static int AmericanWithoutTime = -1;
    public static int EuropeanWithoutTimer = -1;
    public static int MiniWithoutTimer = -1;
    public static int AmericanWithoutTimerClientId = -1;
    public static int EuropeanWithoutTimerClientId = -1;
    public static int MiniWithoutTimerClientId = -1;

    //TripleChance
    public static int TripleChanceGameId = -1;
    public static int TripleChanceClientId = -1;
    public static int TripleChanceWithOutTimerGameId = -1;
    public static int TripleChanceWithOutTimerClientId = -1;

    //BaccaratTimer
    public static int BaccaratTimer_Id = -1;
    public static int Baccarat_Client_Id = -1;
    public static int BaccaratGameId = -1;
    public static int BaccaratTimer_Client_Id = -1;
    public static string GameRoomBaccaratTimer = "baccartTimer";
    public static string BaccaratTimerScene = "BaccaratTimer";
    public static string BaccaratTimerZone = "Torlerex_Barccart_Timer";

    //BlackJack
    public static int BlackjackGameId = -1;
    /// <summary>
    /// Unlike the other client ids here, which start at -1, this one starts at 1.
    /// </summary>
    public static int BlackjackClientId = 1;
}
