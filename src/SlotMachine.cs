using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The slot machine: holds the theme, the bet and its lines, sends each spin to the server, lays
/// the reply's symbols out on the reels, draws the winning lines and starts the win effect and the
/// bonus games that the reply calls for.
/// </summary>
public class SlotMachine : MonoBehaviour
{
    public class Bet
    {
        public double betOnOneLine;
        public int lines;
        public double totalAmtWon;
        public double TotalBet { get { return betOnOneLine * lines; } }
    }

    // The theme PreLoadAssets.ActivateSlot names: the offline theme the slot scene holds.
    public static string currentThemeKey = "barbarian";

    public SlotTheme currentTheme;
    public Bet currentBet = new Bet();
    public double userFunds;
    public bool spinning;
    public int autoSpinsLeft;

    // One reel a column; the reels stand cellSize apart, and so do the rows in a reel.
    public Transform[] reels;
    public Transform linesParent;
    public float cellSize = 100;
    public float spinTime = 1f;
    public float resultTime = 2f;
    public Text betText, linesText, totalBetText, winText, fundsText, winLinesText, jackpotText;
    public BigWinEffect bigWin;
    public MegaWinEffect megaWin;
    public UltraWinEffect ultraWin;
    public FreeSpinsEffect freeSpins;
    public WheelOfFortune wheel;
    public jackPot_scroll jackpot;

    int freeSpinsLeft;
    bool bonusPending, stopNow;
    SFSObject reply;
    string error;
    List<Transform> onReels = new List<Transform>();
    List<Transform> drawnLines = new List<Transform>();

    void Start()
    {
        currentTheme = SlotTheme.collection[currentThemeKey];
        currentBet.betOnOneLine = currentTheme.bets[0];
        currentBet.lines = currentTheme.betLines.Count;
        userFunds = UserStatics.realMoney.Value;
        LayOut(currentTheme.GetRandomCards(false));
    }

    void Update()
    {
        betText.text = FormattedString.FromDouble(currentBet.betOnOneLine, true, false);
        linesText.text = currentBet.lines.ToString();
        totalBetText.text = FormattedString.FromDouble(currentBet.TotalBet, true, false);
        winText.text = FormattedString.FromDouble(currentBet.totalAmtWon, true, false);
        fundsText.text = FormattedString.FromDouble(userFunds, true, true);
    }

    public void ChangeBet(int step)
    {
        int i = currentTheme.bets.IndexOf(currentBet.betOnOneLine) + step;
        if (!spinning) currentBet.betOnOneLine = currentTheme.bets[Mathf.Clamp(i, 0, currentTheme.bets.Count - 1)];
    }

    public void ChangeLines(int step)
    {
        if (!spinning) currentBet.lines = Mathf.Clamp(currentBet.lines + step, 1, currentTheme.betLines.Count);
    }

    public void Spin()
    {
        if (!spinning) StartCoroutine(Spin_c());
    }

    /// <summary>Spins count times, each spin after the last one's result (int.MaxValue: until Stop).</summary>
    public void AutoSpin(int count)
    {
        autoSpinsLeft = count;
        if (!spinning) NextSpin();
    }

    /// <summary>Ends the auto spins and shows the result as soon as the reply is there.</summary>
    public void Stop()
    {
        autoSpinsLeft = 0;
        stopNow = true;
    }

    /// <summary>After a result or a bonus game: the wheel if the reply won it, else the next free or auto spin.</summary>
    public void CheckBonusGames()
    {
        if (bonusPending)
        {
            bonusPending = false;
            wheel.gameObject.SetActive(true);
        }
        else if (freeSpinsLeft > 0 || autoSpinsLeft > 0)
            Invoke("NextSpin", resultTime);
    }

    void NextSpin()
    {
        if (freeSpinsLeft > 0) freeSpinsLeft--;
        else if (autoSpinsLeft > 0) autoSpinsLeft--;
        else return;
        Spin();
    }

    IEnumerator Spin_c()
    {
        spinning = true;
        stopNow = false;
        reply = null;
        error = null;
        Clear();
        currentBet.totalAmtWon = 0;
        foreach (Transform reel in reels) Place(currentTheme.GetColumnAnimation(), reel, 0);
        var ids = GameIds();
        slothandlers.OnSpinButtonCLickHandler(currentBet.TotalBet, currentBet.lines, currentBet.betOnOneLine, ids.Item1, ids.Item2,
            UserStatics.userId.Value, (data, room) => reply = data, e => error = e);
        // The reels turn for spinTime at least (Stop cuts it short) and until the reply is there.
        for (float t = 0; error == null && (reply == null || (t < spinTime && !stopNow)); t += Time.deltaTime)
            yield return null;
        Clear();
        if (error != null)
        {
            Debug.Log("SlotSpin failed: " + error);
            Toast.Show(error);
            autoSpinsLeft = freeSpinsLeft = 0;
            LayOut(currentTheme.GetRandomCards(false));
            spinning = false;
            yield break;
        }
        ShowResult(reply);
        spinning = false;
        CheckBonusGames();
    }

    void ShowResult(SFSObject o)
    {
        handlerVariable.slotArray = o.GetIntArray("slotArray");
        handlerVariable.winAmt = o.GetDouble("winAmt");
        handlerVariable.currentBalance = o.GetDouble("currentBalance");
        handlerVariable.isPayline = o.ContainsKey("isPayline") && o.GetBool("isPayline");
        handlerVariable.payLines = handlerVariable.isPayline ? o.GetUtfStringArray("payLines") : new string[0];
        handlerVariable.payLineIndex = handlerVariable.isPayline ? o.GetIntArray("payLineIndex") : new int[0];
        handlerVariable.isJackpot = o.ContainsKey("isJackpot") && o.GetBool("isJackpot");
        if (o.ContainsKey("jackpotAmt")) handlerVariable.jackpotAmt = o.GetDouble("jackpotAmt");

        LayOut(currentTheme.GetRandomCards(true));
        currentBet.totalAmtWon = handlerVariable.winAmt;
        userFunds = handlerVariable.currentBalance;
        foreach (int i in handlerVariable.payLineIndex) DrawLine(currentTheme.betLines[i]);
        winLinesText.text = string.Join("\n", handlerVariable.payLines);
        jackpotText.text = FormattedString.FromDouble(handlerVariable.jackpotAmt, true, false);

        double won = handlerVariable.winAmt;
        if (won >= GameStatics.ultraWinThreshold) ultraWin.Begin(won);
        else if (won >= GameStatics.megaWinThreshold) megaWin.Begin(won);
        else if (won >= GameStatics.bigWinThreshold) bigWin.Begin(won);

        if (handlerVariable.isJackpot)
        {
            handlerVariable.jackpotName = o.GetUtfString("jackpotName");
            handlerVariable.jackpotWinAmt = o.GetDouble("jackpotWinAmt");
            jackpot.jackpotValues[0].text = handlerVariable.jackpotName;
            jackpot.jackpotValues[1].text = FormattedString.FromDouble(handlerVariable.jackpotWinAmt, true, false);
            jackpot.gameObject.SetActive(true);
        }
        int free = o.ContainsKey("freeSpins") ? o.GetInt("freeSpins") : 0;
        if (free > 0)
        {
            freeSpinsLeft += free;
            freeSpins.Begin(free, resultTime, currentThemeKey);
        }
        bonusPending = o.ContainsKey("bonus") && o.GetBool("bonus");
    }

    /// <summary>The client and game ids of the theme, as the history request sends them.</summary>
    (int, int) GameIds()
    {
        switch (currentThemeKey)
        {
            case "panda": return (GameStatics.Arabian_Slot_Client_Id, GameStatics.Arabian_SlotId);
            case "pirates": return (GameStatics.Frozen_Slot_Client_Id, GameStatics.Frozen_SlotId);
            case "underwater": return (GameStatics.Jungle_Slot_Client_Id, GameStatics.Jungle_SlotId);
            case "goldmine": return (GameStatics.FootBall_Slot_Client_Id, GameStatics.FootBall_SlotId);
            default: return (GameStatics.Fruit_Slot_Client_Id, GameStatics.Fruit_SlotId);
        }
    }

    /// <summary>Card i of a row-major grid goes to reel i % columns, row i / columns.</summary>
    void LayOut(List<SlotCard> cards)
    {
        for (int i = 0; i < cards.Count; i++)
            Place(cards[i].transform, reels[i % currentTheme.gridSize.x], i / currentTheme.gridSize.x);
    }

    void Place(Transform t, Transform reel, int row)
    {
        t.SetParent(reel, false);
        t.localPosition = new Vector3(0, -row * cellSize, 0);
        onReels.Add(t);
    }

    void DrawLine(BetLine line)
    {
        BetlineRenderer lr = BetlineRenderer.Spawn(linesParent);
        int columns = currentTheme.gridSize.x;
        for (int i = 0; i < lr.points.Length && i < line.indexes.Count; i++)
            lr.points[i].localPosition = new Vector3(line.indexes[i] % columns * cellSize, -(line.indexes[i] / columns) * cellSize, 0);
        lr.UpdateLine();
        drawnLines.Add(lr.transform);
    }

    void Clear()
    {
        foreach (Transform t in onReels) currentTheme.pool.Despawn(t);
        onReels.Clear();
        foreach (Transform t in drawnLines) BetlineRenderer.Despawn(t);
        drawnLines.Clear();
        winLinesText.text = "";
        bigWin.Stop();
        megaWin.Stop();
        ultraWin.Stop();
        jackpot.gameObject.SetActive(false);
    }
}
