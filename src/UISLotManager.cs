/*
 * Runs the slot game's info panel, which has four tabs: pay table, pay lines, rules and history.
 * Each tab is shown by its own method, which turns its content and selection marker on and the
 * others off. Opening the history tab requests the player's past spins from the server for the
 * current slot theme. The reply handler copies the arrays into handlerVariable's static fields,
 * rebuilds the history list by cloning the item template once per session, and writes the totals.
 * actiavteInfoTable opens the panel in place of the settings panel and lands on the pay table.
 */
using UnityEngine;
using UnityEngine.UI;
using Sfs2X.Entities.Data;

public class UISLotManager : MonoBehaviour
{
    //Info panel
    [Header("Info Panel")]
    public GameObject paytable;
    public GameObject paytableSelection;
    public GameObject payLines;
    public GameObject payLinesSelection;
    public GameObject rules;
    public GameObject card1;
    public GameObject card2;
    public GameObject card3;
    public GameObject card4;

    public GameObject rulesSelection;
    public GameObject historyPanel;
    public GameObject historySelection;
    public GameObject paytable_data;

    //Settings panel
    public GameObject settingsPanel;
    public GameObject infopanel;

    //HistoryPanel elements
    [Header("History Panel Elements")]
    public GameObject itemParent;
    public GameObject item;
    public Text sNo;
    public Text handId;
    public Text playedLines;
    public Text play;
    public Text win;
    public Text playTotal;
    public Text winTotal;

    


    // Start is called before the first frame update
    void Start()
    {

    }



    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Also resets the card pages so card1 is visible and cards 2 to 4 are hidden; the other tabs
    /// leave the card pages as they are.
    /// </summary>
    public void actiavtePayTable()
    {
        paytable.SetActive(true);
        paytable_data.SetActive(true);
        paytableSelection.SetActive(true);

        payLinesSelection.SetActive(false);
        rulesSelection.SetActive(false);
        historySelection.SetActive(false);

        payLines.SetActive(false);
        rules.SetActive(false);
        historyPanel.SetActive(false);

        card1.SetActive(true);
        card2.SetActive(false);
        card3.SetActive(false);
        card4.SetActive(false);
    }

    public void actiavtepayLinesTable()
    {
        paytable.SetActive(false);
        paytableSelection.SetActive(false);
        payLinesSelection.SetActive(true);
        rulesSelection.SetActive(false);
        historySelection.SetActive(false);

        payLines.SetActive(true);
        rules.SetActive(false);
        historyPanel.SetActive(false);
        paytable_data.SetActive(false);

    }

    public void actiavteRulesTable()
    {
        paytable.SetActive(false);
        payLines.SetActive(false);
        rules.SetActive(true);
        historyPanel.SetActive(false);

        paytableSelection.SetActive(false);
        payLinesSelection.SetActive(false);
        rulesSelection.SetActive(true);
        historySelection.SetActive(false);
        paytable_data.SetActive(false);

    }

    public void actiavteHistoryTable()
    {

        paytable.SetActive(false);
        payLines.SetActive(false);
        rules.SetActive(false);
        historyPanel.SetActive(true);
        paytableSelection.SetActive(false);
        payLinesSelection.SetActive(false);
        rulesSelection.SetActive(false);
        historySelection.SetActive(true);
        paytable_data.SetActive(false);

        // The current theme key picks which client and game ids go to the server; a key matching
        // none of these strings sends no request, and the list keeps its previous rows.
        if (SlotMachine.currentThemeKey == "barbarian")
        {
            slothandlers.OnHistoryClickHandler(GameStatics.Fruit_Slot_Client_Id, GameStatics.Fruit_SlotId, UserStatics.userId.Value,
                    OnHistoryClickSuccess, OnHistoryClickFailure);
        }

        if (SlotMachine.currentThemeKey == "panda")
        {
            slothandlers.OnHistoryClickHandler(GameStatics.Arabian_Slot_Client_Id, GameStatics.Arabian_SlotId, UserStatics.userId.Value,
                    OnHistoryClickSuccess, OnHistoryClickFailure);
        }

        if (SlotMachine.currentThemeKey == "pirates")
        {
            slothandlers.OnHistoryClickHandler(GameStatics.Frozen_Slot_Client_Id, GameStatics.Frozen_SlotId, UserStatics.userId.Value,
                    OnHistoryClickSuccess, OnHistoryClickFailure);
        }

        if (SlotMachine.currentThemeKey == "underwater")
        {
            slothandlers.OnHistoryClickHandler(GameStatics.Jungle_Slot_Client_Id, GameStatics.Jungle_SlotId, UserStatics.userId.Value,
                    OnHistoryClickSuccess, OnHistoryClickFailure);
        }

        if (SlotMachine.currentThemeKey == "goldmine")
        {
            slothandlers.OnHistoryClickHandler(GameStatics.FootBall_Slot_Client_Id, GameStatics.FootBall_SlotId, UserStatics.userId.Value,
                    OnHistoryClickSuccess, OnHistoryClickFailure);
        }
    }


    public void OnHistoryClickSuccess(SFSObject objOut, Sfs2X.Entities.Room room)
    {
        // Reads the reply by key into handlerVariable; the row loop below pairs these arrays by
        // index, so playedLines, play and win need at least as many entries as sessions.
        handlerVariable.sessions = objOut.GetUtfStringArray("sessions");
        handlerVariable.playedLines = objOut.GetIntArray("playedLines");
        handlerVariable.play = objOut.GetDoubleArray("play");
        handlerVariable.win = objOut.GetDoubleArray("win");
        handlerVariable.totalPlay = objOut.GetDouble("totalPlay");
        handlerVariable.totalWin = objOut.GetDouble("totalWin");

        // Clears the previous rows before building new ones; Destroy takes effect at the end of
        // the frame, so childCount does not drop inside this loop.
        for (int j = itemParent.transform.childCount - 1; j >= 0; j--)
        {
            Destroy(itemParent.transform.GetChild(j).gameObject);
        }



        int i = 0;
        int serialNumber = 0;
        // For each session, writes the row values into the shared Text fields, then clones item
        // under itemParent and activates the clone. serialNumber runs alongside i, so rows are
        // numbered from 1: two sessions give rows 1 and 2. An empty sessions array leaves only the
        // totals.
        for (; i <= (handlerVariable.sessions.Length - 1); i++)
        {
            Debug.Log("i ===== > " + i);
            sNo.text = (serialNumber + 1).ToString();
            handId.text = handlerVariable.sessions[i];
            playedLines.text = handlerVariable.playedLines[i].ToString();
            play.text = handlerVariable.play[i].ToString();
            win.text = handlerVariable.win[i].ToString();
            GameObject row = Instantiate(item);
            row.transform.SetParent(itemParent.transform, false);
            row.SetActive(true);
            Debug.Log("GameObect Created" + row);
            serialNumber++;

        }
        playTotal.text = handlerVariable.totalPlay.ToString();
        winTotal.text = handlerVariable.totalWin.ToString();

    }

    /// <summary>
    /// Failure only logs the error, so the panel keeps whatever rows it already had.
    /// </summary>
    private void OnHistoryClickFailure(string error)
    {
        Debug.Log(error);


    }

    public void actiavteInfoTable()
    {
        infopanel.SetActive(true);
        settingsPanel.SetActive(false);
        actiavtePayTable();
    }
}
