/*
 * Shows a free-spins popup with "+count" text and can close it after a delay; for the "barbarian"
 * key it also shows a count image and hides the text object.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeSpinsEffect : MonoBehaviour
{

    public UIPopUp popup;
    public Text countText;
    public GameObject freecount;
    public Sprite[] count_sprite;
    public GameObject text_;

    /// <summary>
    /// Closes the popup each time the object is enabled, so it starts hidden until Begin opens it.
    /// </summary>
    private void OnEnable()
    {
        popup.Close(true);
    }

    public void Begin(double count, float duration, string key)
    {
        Debug.Log("count--------------" + count);
        // Counts 1 to 5 select count_sprite[count - 1] on freecount's second child. Any other
        // count shows no image, yet text_ is still hidden for every barbarian call.
        if(key == "barbarian")
        {
            if (count == 1)
            {
                freecount.transform.GetChild(1).GetComponent<Image>().sprite = count_sprite[0];

                freecount.SetActive(true);
            }
            else if (count == 2)
            {
                freecount.transform.GetChild(1).GetComponent<Image>().sprite = count_sprite[1];

                freecount.SetActive(true);
            }
            else if (count == 3)
            {
                freecount.transform.GetChild(1).GetComponent<Image>().sprite = count_sprite[2];

                freecount.SetActive(true);
            }
            else if (count == 4)
            {
                freecount.transform.GetChild(1).GetComponent<Image>().sprite = count_sprite[3];

                freecount.SetActive(true);
            }
            else if (count == 5)
            {
                freecount.transform.GetChild(1).GetComponent<Image>().sprite = count_sprite[4];

                freecount.SetActive(true);
            }
            text_.SetActive(false);
        }
        countText.text = "+" + count.ToString();
        popup.Open(true);
        // A zero or negative duration leaves the popup open until Stop is called.
        if (duration > 0)
        {
            new Delayed.Action(Stop, duration);
        }
    }
    public void Stop()
    {
        popup.Close(true);
    }
}
