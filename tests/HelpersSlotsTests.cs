// canvas_activate in the slot game (it reads SlotMachine.currentThemeKey); a winning card's highlight.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test restarts the game and builds its objects on the host by hand.
/// </summary>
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
        // Turning the canvas off, then disabling and enabling the activator, turns it on again:
        // the switch happens on each enable, not only the first.
        slots.SetActive(false);
        activator.gameObject.SetActive(false);
        activator.gameObject.SetActive(true);
        Assert.True(slots.activeSelf);
    }

    [Fact]
    public void AHighlightedCardKeepsOneCopyOfItsAnimationOverTheReels()
    {
        Play.Start("blackjack");
        Play.Do("wait 0.6");
        GameObject bubbles = Host.Obj("Bubbles");
        SlotCard card = Host.Add<SlotCard>("card1", null, false);
        card.bubbleParent = (RectTransform)bubbles.transform;
        // The card gets Background, Face and Anim1 children before it is enabled.
        foreach (string child in new[] { "Background", "Face", "Anim1" }) Host.Obj(child, card.gameObject);
        card.gameObject.SetActive(true);
        // SetState(1) twice must leave one animation copy under bubbleParent, and SetState(0)
        // removes it; each count waits 0.1 s first.
        card.SetState(1);
        card.SetState(1);
        Play.Do("wait 0.1");
        Assert.Equal(1, bubbles.transform.childCount);
        card.SetState(0);
        Play.Do("wait 0.1");
        Assert.Equal(0, bubbles.transform.childCount);
    }
}
