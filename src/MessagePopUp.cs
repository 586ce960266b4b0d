using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene's message box: Show(text, true) shows the text, Show(text, false) hides the box.
/// </summary>
public class MessagePopUp : MonoBehaviour
{
    static MessagePopUp instance;

    public Text messageText;

    void Awake()
    {
        instance = this;
        gameObject.SetActive(false);
    }

    public static void Show(string message, bool show)
    {
        instance.messageText.text = message;
        instance.gameObject.SetActive(show);
    }
}
