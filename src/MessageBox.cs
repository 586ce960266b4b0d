/*
 * Fetches the player's messages from the server and shows them in a list. GetMessages sends a
 * "PlayerMessages" extension request with the stored user id and shows the loader. The reply
 * arrives through SFS.ExtensionResponseReceived; a successful one replaces the static message
 * arrays and rebuilds the list. A "SendMessage" response turns on the new-message indicator, and
 * opening the panel turns it off. A fetch can be started by the lobby connecting, by the panel
 * opening, or by calling GetMessages directly.
 */
using System;
using Sfs2X.Entities.Data;

using UnityEngine;
using Sfs2X.Entities;

public class MessageBox : MonoBehaviour
{
    public UIList messagesList;

    [Tooltip("if assigned, it will be activated while fetching new messages")]
    public GameObject loader;
    public GameObject newMessageIndicator;

    [Tooltip("if true, it will fetch new messages on activation of panel")]
    public bool fetchOnPanelOpen;
    [Tooltip("if true, it will fetch new messages as soom as you join the lobby on server")]
    public bool fetchOnLobbyConnection;

    public Panel messageBoxPanel;

    // ==========

    public class LoadedMessages
    {
        public DateTime lastUpdateTime;

        /// <summary>
        /// These arrays are static, so the last loaded messages are shared by every MessageBox and
        /// remain after this object is disabled.
        /// </summary>
        public static string[] messages;
        public static string[] sentBy;
        public static string[] sentTimes;
    }


    // ===========================

    public void OnEnable()
    {
        SFS.ExtensionResponseReceived += OnExtensionResponse;
        // fetchOnLobbyConnection must not change while enabled, because OnDisable reads it again
        // to decide whether to unsubscribe.
        if (fetchOnLobbyConnection)
            SFSGameLobby.Connected += GetMessages;

        if (messageBoxPanel != null)
            messageBoxPanel.Activated += OnPanelOpen;

        if (newMessageIndicator != null)
            newMessageIndicator.SetActive(false);
    }

    void OnDisable()
    {
        SFS.ExtensionResponseReceived -= OnExtensionResponse;
        if (fetchOnLobbyConnection)
            SFSGameLobby.Connected -= GetMessages;

        if (messageBoxPanel != null)
            messageBoxPanel.Activated -= OnPanelOpen;
    }

    void OnExtensionResponse(string cmd, SFSObject dataObj, Room room)
    {
        if (cmd.Equals("PlayerMessages"))
            OnGetMessages(dataObj);
        else if (cmd.Equals("SendMessage"))
        {
            if (newMessageIndicator != null)
                newMessageIndicator.SetActive(true);
        }
    }

    void OnPanelOpen()
    {
        if (newMessageIndicator != null)
            newMessageIndicator.SetActive(false);

        if (fetchOnPanelOpen)
            GetMessages();
    }

    public void GetMessages()
    {
        var dataObj = new SFSObject();
        // Reads userId.Value, so the login flow must have stored it before any fetch.
        dataObj.PutInt("userId", UserStatics.userId.Value);

        SFS.SendExtensionRequest("PlayerMessages", dataObj);

        if (loader != null)
            loader.SetActive(true);
    }

    void OnGetMessages(SFSObject dataObj)
    {
        if (loader != null)
            loader.SetActive(false);

        // On failure the list is left as it is; the no-items indicator is shown only when the list
        // is already empty.
        if (dataObj.GetBool("dbResult") == true)
        {
            LoadedMessages.messages = dataObj.GetUtfStringArray("messages");
            LoadedMessages.sentBy = dataObj.GetUtfStringArray("sentby");
            LoadedMessages.sentTimes = dataObj.GetUtfStringArray("createdTimes");

            PopulateList();
        }
        else if (messagesList.items.Count == 0)
            messagesList.noItemsIndicator.SetActive(true);
    }

    void PopulateList()
    {
        // Existing items are cleared first, so each successful reply replaces the list rather than
        // appending to it.
        messagesList.ClearItems();

        // The three arrays are indexed together, so they must have the same length and order; the
        // loop length comes from messages alone.
        for (int i = 0; i < LoadedMessages.messages.Length; i++)
        {
            var messageItem = messagesList.AddNewItem().GetComponent<MessageBoxItem>();

            messageItem.content = LoadedMessages.messages[i];
            messageItem.time = LoadedMessages.sentTimes[i];
            messageItem.sentBy = LoadedMessages.sentBy[i];
        }
    }
}
