using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The table's chat box: Send posts the message typed to the table's room and clears the box.
/// </summary>
public class ChatInput : MonoBehaviour
{
    public InputField messageInput;

    public void OnSendClick()
    {
        if (string.IsNullOrEmpty(messageInput.text.Trim()))
            return;
        GameplaySfsEvents.SendChatMessage(messageInput.text);
        messageInput.text = string.Empty;
    }
}
