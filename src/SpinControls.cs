using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The spin controls: spin, hold to spin, stop and auto-spin hand on to the machine; the stop button
/// shows in place of the spin button while the machine spins.
/// </summary>
public class SpinControls : MonoBehaviour {
    public SlotMachine machine;
    public GameObject spinButton;
    public GameObject stopButton;
    public GameObject autoSpinButtons;

    void Update()
    {
        bool busy = machine.spinning || machine.autoSpinsLeft > 0;
        spinButton.SetActive(!busy);
        stopButton.SetActive(busy);
    }

    public void OnSpinButtonClick()
    {
        machine.Spin();
    }

    public void OnSpinButtonHold()
    {
        machine.AutoSpin(int.MaxValue);
    }

    public void OnStopButtonClick()
    {
        machine.Stop();
    }

    public void OnAutoSpintButtonClick(int count)
    {
        autoSpinButtons.SetActive(false);
        machine.AutoSpin(count);
    }
}
