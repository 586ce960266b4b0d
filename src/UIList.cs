using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list on screen made from one item template: each item is a copy of it under content.
/// </summary>
public class UIList : MonoBehaviour
{
    public GameObject item;
    public Transform content;
    public GameObject noItemsIndicator;
    public List<GameObject> items = new List<GameObject>();

    public GameObject AddNewItem()
    {
        GameObject copy = Instantiate(item, content);
        copy.SetActive(true);
        items.Add(copy);
        if (noItemsIndicator != null) noItemsIndicator.SetActive(false);
        return copy;
    }

    public void ClearItems()
    {
        foreach (GameObject copy in items) Destroy(copy);
        items.Clear();
    }
}
