using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The local player's draw-or-hold panel (the table's drawDealtPopUp). It shows their first and
/// last cards and offers Draw (option 1: a third card) and Hold (option 0: show the cards and
/// stand) as the server allows; a drawn card flies in from the middle of the table.
/// </summary>
public class DealCard : MonoBehaviour
{
    public static event Action<int> OnDrawbuttonClick;
    public static event Action<int> OnHoldbuttonClick;

    static DealCard instance;

    public Image firstCard, lastCard;
    public Button drawButton, holdButton;
    Vector3 lastCardPosition;

    void Awake()
    {
        instance = this;
        lastCardPosition = lastCard.transform.position;
        gameObject.SetActive(false);
    }

    public static void SetDealCards(string card0, string card1)
    {
        instance.firstCard.sprite = Shan.CardManager.instance.getCard(card0);
        instance.lastCard.sprite = Shan.CardManager.instance.getCard(card1);
    }

    public static void SetDrawHoldStatus(bool draw, bool hold)
    {
        instance.drawButton.interactable = draw;
        instance.holdButton.interactable = hold;
    }

    public static void OnDisableDrawAndHold(bool enable)
    {
        SetDrawHoldStatus(enable, enable);
    }

    public static void DealCardObjectAnim()
    {
        new Interpolate.Position(instance.lastCard.transform, TableUI.instance.tableMidPosition.position, instance.lastCardPosition, 0.5f, false);
    }

    public void OnDrawClick()
    {
        if (OnDrawbuttonClick != null)
        {
            OnDrawbuttonClick(1);
        }
    }

    public void OnHoldClick()
    {
        if (OnHoldbuttonClick != null)
        {
            OnHoldbuttonClick(0);
        }
    }
}
