/*
 * Binds one message's content, time and sender to UI Text fields. time and sentBy tolerate an
 * unassigned Text, reading as an empty string and ignoring writes, while content requires
 * contentText to be set.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageBoxItem : MonoBehaviour 
{
    public Text contentText;
    public Text timeText;
    public Text sentByText;

    // ==========

    public string content
    {
        get
        {
            return contentText.text;
        }

        set
        {
            // Content longer than 1000 characters is cut to its first 1000, so a 1500-character
            // message shows only its first 1000 and the getter returns the cut text.
            const int LIMIT = 1000;

            if (value.Length > LIMIT)
                value = value.Substring(0, LIMIT);

            contentText.text = value;
        }
    }

    public string time
    {
        get
        {
            if (timeText == null)
                return string.Empty;

            return timeText.text;
        }

        set
        {
            if (timeText != null)
                timeText.text = value;
        }
    }

    public string sentBy
    {
        get
        {
            if (sentByText == null)
                return string.Empty;

            return sentByText.text;
        }

        set
        {
            if (sentByText != null)
                sentByText.text = value;
        }
    }
}
