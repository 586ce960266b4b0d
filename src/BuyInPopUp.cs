using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The table's buy-in popup. It opens when a free seat is picked; the player enters an amount
/// between the table's minimum and maximum (from the "BalanceInfo" reply) and whether to buy in
/// again automatically, and Buy In asks for the seat through GameplaySfsEvents.RequestJoinIn.
/// </summary>
public class BuyInPopUp : MonoBehaviour
{
    public static bool isAutoCheck;

    static BuyInPopUp instance;
    static double minAmount, maxAmount;

    public Text minText, maxText, balanceText, noteText;
    public InputField amountInput;
    public Toggle autoRebuyToggle;

    void Awake()
    {
        instance = this;
        gameObject.SetActive(false);
    }

    public static void SetBuyInValue(double max, double min, double userAmount)
    {
        maxAmount = max;
        minAmount = min;
        instance.minText.text = min.ToString();
        instance.maxText.text = max.ToString();
        instance.balanceText.text = userAmount.ToString();
    }

    public static void ActivatePopUp()
    {
        instance.amountInput.text = minAmount.ToString();
        instance.noteText.text = string.Empty;
        instance.gameObject.SetActive(true);
    }

    public static void DeactivatePopUp()
    {
        instance.gameObject.SetActive(false);
    }

    public void OnBuyInClick()
    {
        double amount;
        if (!double.TryParse(amountInput.text, out amount) || amount < minAmount || amount > maxAmount)
        {
            noteText.text = "Enter an amount from " + minAmount + " to " + maxAmount;
            return;
        }
        isAutoCheck = autoRebuyToggle.isOn;
        GameplaySfsEvents.RequestJoinIn(amount);
    }
}
