/*
 * A single static instance, set in Awake, lets any code call Show once Awake has run; the box
 * starts hidden.
 */
using UnityEngine;
using UnityEngine.UI;

// A short message that hides itself after two seconds.
public class Toast : MonoBehaviour
{
    private static Toast instance;

    public Text messageText;

    private void Awake()
    {
        instance = this;
        gameObject.SetActive(false);
    }

    public static void Show(string message)
    {
        instance.messageText.text = message;
        instance.gameObject.SetActive(true);
        // Drops any pending Hide so a new message stays up its full two seconds.
        instance.CancelInvoke("Hide");
        instance.Invoke("Hide", 2f);
    }

    private void Hide()
    {
        gameObject.SetActive(false);
    }
}
