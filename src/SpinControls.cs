using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds references to the spin controls; the handlers currently do nothing.
/// </summary>
public class SpinControls : MonoBehaviour {
    public SlotMachine machine;
    public GameObject spinButton;
    public GameObject stopButton;
    public GameObject autoSpinButtons;

    public void OnSpinButtonClick()
    {
    }

    public void OnSpinButtonHold()
    {
    }

    public void OnStopButtonClick()
    {
    }

    public void OnAutoSpintButtonClick(int count)
    {
    }
}
