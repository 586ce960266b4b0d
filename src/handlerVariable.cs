/*
 * Static fields shared between scripts: spin and jackpot results, and the history reply that
 * UISLotManager fills. Because they are static, the values outlive scene loads, are the same for
 * every instance, and stay until the next reply overwrites them.
 */
using Sfs2X.Entities.Data;
using UnityEngine;

public class handlerVariable : MonoBehaviour
{
    public static int[] slotArray;
    public static bool isPayline;
    public static string[] payLines;
    public static int[] payLineIndex;
    public static double winAmt;
    public static double currentBalance;
    
    public static bool isJackpot;
    public static double jackpotWinAmt;
    public static int[] jackpotWinPaylinesIndex;
    public static string jackpotName;// type of jackpot wined

    public static string[] sessions;
    public static int[] playedLines;
    public static double[] play;
    public static double[] win;
    public static double totalPlay;
    public static double totalWin;
    public static double jackpotAmt;
    public static double jackpotBalance;
}
