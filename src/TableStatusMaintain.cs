/*
 * Toggles one table-status filter in the lobby. activeImage shows whether the filter is on, and
 * each click adds or removes the upper-cased name in LobbyList.currentStatusList before requesting
 * a new lobby list. "ALL" is removed at the start of every click and returns only when no status
 * is left. Example: {"ALL"} becomes {"OPEN"} after clicking "open", then {"ALL"} after clicking it
 * again.
 */
using UnityEngine;

public class TableStatusMaintain : MonoBehaviour
{
    public GameObject activeImage;

    public void TableStatusClick(string name)
    {
        if (LobbyList.currentStatusList.Contains("ALL"))
        {
            LobbyList.currentStatusList.Remove("ALL");
        }
        string statusName = name.ToUpper();

        if (activeImage.activeSelf)
        {
            activeImage.SetActive(false);
            if (LobbyList.currentStatusList.Contains(statusName))
            {
                LobbyList.currentStatusList.Remove(statusName);
            }
            if (LobbyList.currentStatusList.Count < 1)
            {
                LobbyList.currentStatusList.Add("ALL");
            }
            LobbyList.LobbyRequest();
        }
        else
        {
            activeImage.SetActive(true);
            if (!LobbyList.currentStatusList.Contains(statusName))
            {
                LobbyList.currentStatusList.Add(statusName);
            }
            if (LobbyList.currentStatusList.Count < 1)
            {
                LobbyList.currentStatusList.Add("ALL");
            }
            LobbyList.LobbyRequest();
        }
    }
}
