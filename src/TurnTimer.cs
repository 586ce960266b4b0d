/*
 * Fills the attached Image from 0 to full over LoadInfoData.bettingTimer seconds after each
 * enable. It stays green until the fill passes three quarters and then turns red, so a 20 s timer
 * turns red after 15 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class TurnTimer : MonoBehaviour
{
    public static float turnTime;

    private void OnEnable()
    {
        turnTime = GameplaySfsEvents.LoadInfoData.bettingTimer;
        gameObject.GetComponent<Image>().fillAmount = 0;
    }
    private void Update()
    {
        gameObject.GetComponent<Image>().fillAmount += 1 / turnTime * Time.deltaTime;
        if (GetComponent<Image>().fillAmount > 0.75f)
        {
            GetComponent<Image>().color = Color.red;
        }
        else
        {
            GetComponent<Image>().color = Color.green;
        }
    }
}
