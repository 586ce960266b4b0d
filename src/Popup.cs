/*
 * Shows a title, a message and up to two buttons on the single popup instance, drawn above its
 * siblings; a button without an action just closes the popup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// The scene's modal message box, with one or two buttons.
public class Popup : MonoBehaviour
{
    private static Popup instance;

    public Text titleText;
    public Text messageText;
    public Button button1;
    public Button button2;

    private void Awake()
    {
        instance = this;
        gameObject.SetActive(false);
    }

    public static void Show(string title, string message, string button1Text, Action button1Action = null, string button2Text = null, Action button2Action = null)
    {
        instance.titleText.text = title;
        instance.messageText.text = message;
        instance.gameObject.SetActive(true);
        instance.transform.SetAsLastSibling();
        Join(instance.button1, button1Text, button1Action ?? Dismiss);
        Join(instance.button2, button2Text, button2Action ?? Dismiss);
    }

    private static void Join(Button button, string text, Action action)
    {
        // A null label hides the button; its click handler is still replaced.
        button.gameObject.SetActive(text != null);
        button.GetComponentInChildren<Text>(true).text = text;
        // Clearing listeners first keeps a reused button from also running the previous popup's
        // action.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() => action());
    }

    public static void Dismiss()
    {
        instance.gameObject.SetActive(false);
    }
}
