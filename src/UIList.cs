using System.Collections.Generic;
using UnityEngine;

// A list on screen: each item is a copy of the item template, placed under the container;
// noItemsIndicator shows while the list is empty.
public class UIList : MonoBehaviour
{
    public GameObject itemTemplate;
    public Transform container;
    public GameObject noItemsIndicator;
    public List<GameObject> items = new List<GameObject>();

    public void ClearItems()
    {
        foreach (GameObject item in items)
            Destroy(item);
        items.Clear();
        ShowIndicator();
    }

    public GameObject AddNewItem()
    {
        GameObject item = Instantiate(itemTemplate, container);
        item.SetActive(true);
        items.Add(item);
        ShowIndicator();
        return item;
    }

    void ShowIndicator()
    {
        if (noItemsIndicator != null)
            noItemsIndicator.SetActive(items.Count == 0);
    }
}
