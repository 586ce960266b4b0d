using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One table row of the Shan lobby list. Its Join button sets the table's seat count, which the
/// table scene lays its seats out by (TableUI), then raises JoinEvent with the table's room name.
/// </summary>
public class LobbyItemList : MonoBehaviour
{
    public static event Action<string> JoinEvent;

    public Text tableNameText;
    public Text seatsText;
    public Text statusText;
    public Button joinButton;

    string roomName;
    int maxPlayers;

    void Awake()
    {
        joinButton.onClick.AddListener(OnJoinClick);
    }

    public void SetTable(string tableName, int seats, int players, string status)
    {
        roomName = tableName;
        maxPlayers = seats;
        tableNameText.text = tableName;
        seatsText.text = players + "/" + seats;
        statusText.text = status;
    }

    void OnJoinClick()
    {
        GameStatics.maxSeatnumber = maxPlayers;
        if (JoinEvent != null)
        {
            JoinEvent(roomName);
        }
    }
}
