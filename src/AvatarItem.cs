/*
 * Makes one clickable avatar choice. A click, or a call to Select, stores this item in the shared
 * static selectedItem and raises Selected. Each enabled item then turns its indicator on only if
 * it is the stored one, so at most one enabled item shows as selected.
 */
using System;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class AvatarItem : MonoBehaviour, IPointerClickHandler
{
    // === Static ==========
    public static AvatarItem selectedItem;
    public static event Action Selected;
    // =================================

    public int Id;

	public Image image;
    public GameObject selectedIndicator;

    public AvatarSpritesRef spritesCollection;

    // === Unity Methods ==========
    void OnEnable()
    {
        Selected += OnSelected;
		// The sprite is looked up by Id each time the item is enabled, so a changed Id takes
		// effect on the next enable; an Id missing from the collection gets GetSprite's fallback
		// sprite.
		image.sprite = spritesCollection.GetSprite (Id);
    }

    void OnDisable()
    {
        Selected -= OnSelected;
    }
    // =================================

    // === Events ==========
    public void Select()
    {
        selectedItem = this;

        if (Selected != null)
            Selected();

        OnSelected();
    }

    void OnSelected()
    {
        selectedIndicator.SetActive(selectedItem == this);
    }
    // =================================

    // === IPointer ==========
    public void OnPointerClick(PointerEventData eventData)
    {
        Select();
    }

    // =================================
}
