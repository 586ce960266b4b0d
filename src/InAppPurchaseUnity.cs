/*
 * Fills the shop panel with one text row per item name of a server reply, each a copy of the
 * template row, then shows the panel.
 */
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.UI;

// The chip shop: shows the items of the server's GetItems reply (parallel arrays "name" and "price"), one row each.
public class InAppPurchaseUnity : MonoBehaviour
{
    public static InAppPurchaseUnity instance;

    public GameObject shopPanel;
    public Transform content;
    public Text itemTemplate;

    private void Awake()
    {
        instance = this;
    }

    public void AddProductToUI(SFSObject dataObject)
    {
        // Old rows go first, keeping the template, so repeated replies do not stack rows.
        foreach (Transform row in content)
            if (row != itemTemplate.transform)
                Destroy(row.gameObject);
        string[] names = dataObject.GetUtfStringArray("name") ?? new string[0];
        string[] prices = dataObject.GetUtfStringArray("price") ?? new string[0];
        for (int i = 0; i < names.Length; i++)
        {
            Text row = Instantiate(itemTemplate, content);
            row.name = "Item" + i;
            // A name without a matching price shows alone.
            row.text = names[i] + (i < prices.Length ? "  " + prices[i] : "");
            row.gameObject.SetActive(true);
        }
        shopPanel.SetActive(true);
    }
}
