using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class jackPot_scroll : MonoBehaviour
{
    public GameObject jackpotRowAnim;
    public GameObject JackPottext;
    public Text[] jackpotValues;
    public Image[] jackyImages;
    // Start is called before the first frame update
    void OnEnable()
    {
        // The images show one after another, then the row animation gives way to the jackpot text.
        jackpotRowAnim.SetActive(true);
        JackPottext.SetActive(false);
        for (int i = 0; i < jackyImages.Length; i++)
        {
            jackyImages[i].enabled = false;
            StartCoroutine(showImageAfter(0.5f * (i + 1), jackyImages[i]));
        }
        StartCoroutine(showJackpotTextAfter(0.5f * (jackyImages.Length + 1)));
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Shows the image after time seconds.
    /// </summary>
    IEnumerator showImageAfter(float time, Image img)
    {
        yield return new WaitForSeconds(time);
        img.enabled = true;
    }
    /// <summary>
    /// After time seconds, swaps the row animation for the jackpot text.
    /// </summary>
    IEnumerator showJackpotTextAfter(float time)
    {
        yield return new WaitForSeconds(time);
        jackpotRowAnim.SetActive(false);
        JackPottext.SetActive(true);

    }
}
