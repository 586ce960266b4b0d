/*
 * Keeps a list of keyed loading processes and shows the overlay while the list is non-empty, with
 * the message of the most recently added process; every change refreshes at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The loading overlay of a scene: shown, covering everything, while any process key is held.
public class LoadingIndicator : MonoBehaviour
{
    public static class LoadingMessage
    {
        public const string HIDDEN = "HIDDEN";
    }

    public static LoadingIndicator StaticInstance { get; private set; }

    public GameObject overlay;
    public Text messageText;

    /// <summary>
    /// A list, not a dictionary: one key may be added twice, and RemoveProccess drops all its
    /// entries.
    /// </summary>
    private readonly List<KeyValuePair<string, string>> processes = new List<KeyValuePair<string, string>>();

    private void Awake()
    {
        StaticInstance = this;
        Refresh();
    }

    public void AddProccess(string key, string message = "")
    {
        processes.Add(new KeyValuePair<string, string>(key, message));
        Refresh();
    }

    public void RemoveProccess(string key)
    {
        processes.RemoveAll(p => p.Key == key);
        Refresh();
    }

    private void Refresh()
    {
        overlay.SetActive(processes.Count > 0);
        string message = processes.Count > 0 ? processes[processes.Count - 1].Value : "";
        // HIDDEN keeps the overlay up with no text.
        messageText.text = message == LoadingMessage.HIDDEN ? "" : message;
    }
}
