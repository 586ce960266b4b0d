/*
 * Static store for values from server replies, shared by the handlers and UI without any instance.
 */
using UnityEngine;

namespace BaccaratTimer
{
    public class backendData
    {
        public static string lastGameWin_message;
        public static bool lastGameWin_dbresult;
        public static string[] gameWins;

        public static string betPlacedhandler_message;

        public static bool dbResult;
        public static string message;
        public static string sessionCreationTime;
        public static string serverCurrentTime;
        public static long session_id;
        public static int gameMaintain;
        public static int betPlacedTime;
        public static int sessionCreationOn;

        public static int[] playerCardIndex;
        public static int[] bankerCardIndex;
        /// <summary>
        /// Three zeros until CardsHandler replaces them with the reply's point arrays, which the
        /// deal reads by index as each card is drawn.
        /// </summary>
        public static int[] playerScore = new int[3];
        public static int[] bankerScore = new int[3];
        public static string gameWin;
        public static double winamount;
        public static double amount;
        public static string[] winner;

        /// <summary>
        /// Limits for the bet checks: OnAddBet and OnDoubleBets compare against maxBet, and
        /// BetPlacedhandler uses both.
        /// </summary>
        public static int minBet;
        public static int maxBet;

        public static bool history_dbResult;
        public static int[] serialNoHistory;
        public static string[] gameIdHistory;
        public static double[] betHistory;
        public static double[] winHistory;
        public static double totalBetHistory;
        public static double totalWinHistory;
        public static string history_message;
    }
}
