// canvas_activate in the slot game (it reads SlotMachine.currentThemeKey).
using UnityEngine;
using Xunit;

public class HelpersSlotsTests
{
    [Fact]
    public void CanvasActivateTurnsTheSlotCanvasOnEachTimeItIsEnabled()
    {
        Play.Start("blackjack");
        Play.Do("wait 0.6");
        GameObject slots = Host.Obj("Canvas_Slots", null, false);
        canvas_activate activator = Host.Add<canvas_activate>("Activator", null, false);
        activator.Canvas_Slots = slots;
        activator.gameObject.SetActive(true);
        Assert.True(slots.activeSelf);
        slots.SetActive(false);
        activator.gameObject.SetActive(false);
        activator.gameObject.SetActive(true);
        Assert.True(slots.activeSelf);
    }
}
