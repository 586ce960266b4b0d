using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The local player's bet panel, opened on their betting turn with that turn's limits. Bet raises
/// OnBetButtonClick with the amount entered, when it is within the limits; Pot raises
/// OnPotButtonClick with the maximum, a bet on the whole pot.
/// </summary>
public class BetPanel : MonoBehaviour
{
    public static event Action<double> OnBetButtonClick;
    public static event Action<double> OnPotButtonClick;

    static BetPanel instance;
    static double minAmount, maxAmount;

    public Text minText, maxText, noteText;
    public InputField amountInput;

    void Awake()
    {
        instance = this;
        gameObject.SetActive(false);
    }

    public static void SetMinMaxAmount(double min, double max)
    {
        minAmount = min;
        maxAmount = max;
        instance.minText.text = min.ToString();
        instance.maxText.text = max.ToString();
        instance.amountInput.text = min.ToString();
        instance.noteText.text = string.Empty;
    }

    public static void ActivateDeactivateBetPanel(bool active)
    {
        instance.gameObject.SetActive(active);
    }

    public void OnBetClick()
    {
        double amount;
        if (!double.TryParse(amountInput.text, out amount) || amount < minAmount || amount > maxAmount)
        {
            noteText.text = "Bet from " + minAmount + " to " + maxAmount;
            return;
        }
        if (OnBetButtonClick != null)
        {
            OnBetButtonClick(amount);
        }
    }

    public void OnPotClick()
    {
        if (OnPotButtonClick != null)
        {
            OnPotButtonClick(maxAmount);
        }
    }
}
