using System.Collections.Generic;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using UnityEngine;

/// <summary>
/// The Shan lobby's table list. Once the lobby room is joined, and again whenever the status filter
/// changes, it asks the server ("TableList") for the tables whose status is in currentStatusList
/// ("ALL" for every table), and shows one row, a copy of itemTemplate, a table.
/// </summary>
public class LobbyList : MonoBehaviour
{
    public static List<string> currentStatusList = new List<string> { "ALL" };

    public LobbyItemList itemTemplate;
    public Transform content;

    void OnEnable()
    {
        // The scene's status buttons start unselected, so the filter starts at every table.
        currentStatusList = new List<string> { "ALL" };
        ShanLobby.Connected += LobbyRequest;
        SFS.ExtensionResponseReceived += OnExtensionResponse;
    }

    void OnDisable()
    {
        ShanLobby.Connected -= LobbyRequest;
        SFS.ExtensionResponseReceived -= OnExtensionResponse;
    }

    public static void LobbyRequest()
    {
        SFSObject sendObject = new SFSObject();
        sendObject.PutUtfStringArray("status", currentStatusList.ToArray());
        SFS.SendExtensionRequest("TableList", sendObject);
    }

    /// <summary>
    /// The reply holds parallel arrays, one entry a table: "tableName", "maxPlayers" (its seat
    /// count), "players" (seats taken) and "tableStatus".
    /// </summary>
    void OnExtensionResponse(string cmd, SFSObject dataObject, Room room)
    {
        if (cmd != "TableList")
            return;
        foreach (Transform row in content)
        {
            if (row != itemTemplate.transform)
                Destroy(row.gameObject);
        }
        string[] tableName = dataObject.GetUtfStringArray("tableName");
        int[] maxPlayers = dataObject.GetIntArray("maxPlayers");
        int[] players = dataObject.GetIntArray("players");
        string[] tableStatus = dataObject.GetUtfStringArray("tableStatus");
        for (int i = 0; i < tableName.Length; i++)
        {
            LobbyItemList item = Instantiate(itemTemplate, content);
            item.name = tableName[i];
            item.SetTable(tableName[i], maxPlayers[i], players[i], tableStatus[i]);
            item.gameObject.SetActive(true);
        }
        // The lobby's "fetching details!" wait ends when the tables are shown.
        LoadingIndicator.StaticInstance.RemoveProccess("connect");
    }
}
