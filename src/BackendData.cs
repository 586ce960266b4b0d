/*
 * Holds server results for the game in static fields that any code can read and write. In the code
 * shown, BaccaratUsserDetails fills minBet, maxBet, dbResult and gameStatus. The bet checks in
 * BaccaratBets and BaccaratHandlers read the two limits.
 */
using UnityEngine;

public class backendData
{
    /// <summary>
    /// Fixed at three entries each; the other arrays stay null until assigned.
    /// </summary>
    public static int[] playerScore = new int[3];
    public static int[] bankerScore = new int[3];
    public static string playerCardIndex;
    public static string bankerCardIndex;
    public static string gameWin;
    public static double winamount;
    public static double amount;
    public static string[] winner;
    /// <summary>
    /// Both are 0 until the bet info reply arrives.
    /// </summary>
    public static int minBet;
    public static int maxBet;
    public static int[] serialNoHistory;
    public static string[] sessionIdHistory;
    public static double[] BetHistory;
    public static double[] winHistory;
    public static  double totalBetHistory;
    public static double totalWinHistory;
    public static int userId;
    public static int socialId;
    public static string userName;
    public static string userAvtar;
    public static double currentBalance;
    public static string message;
    public static bool dbResult;
    public static int isGameMaintain;

    public static string getUserDetail_userName;
    public static string user_avtar;
    public static double real_money;
    public static string first_name;
    public static string last_name;
    public static int gameStatus;
    public static string getUserDetail_message;

    public static float latitude;
    public static float longitude;
    public static string Purchase_Message;

    public static string[] createdOn;
    public static double [] itemQuantity;
    public static double[] itemAmount;
    public static string[] itemName;

}
