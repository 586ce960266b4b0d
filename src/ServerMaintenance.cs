/*
 * Static helpers for the server maintenance state. IsUnderMaintenance checks a server reply and,
 * if the server is under maintenance, shows the server's message in a popup whose Quit button
 * closes the application. ShowDefaultPopup shows fixed text and runs a caller-given action.
 * GoToLogin adds a hidden loading entry and loads the login scene.
 */
using UnityEngine;
using Sfs2X.Entities.Data;
using UnityEngine.SceneManagement;


public class ServerMaintenance : MonoBehaviour
{
    /// <summary>
    /// Returns true only for a gameMaintain value of exactly 1; any other value shows nothing and
    /// returns false.
    /// </summary>
    public static bool IsUnderMaintenance(SFSObject dataObj)
    {
        if (dataObj.GetInt("gameMaintain") == 1)
        {
            ShowPopup(dataObj.GetUtfString("message"), Application.Quit);
            return true;
        }

        return false;
    }

    // === Static ==========
    public static void ShowDefaultPopup(System.Action action)
    {
        Popup.Show("Servers Under Maintenance",
        "Our servers are currentrly under maintenance. Please come back after some time.",
                    "Quit", action);
    }

    public static void ShowPopup(string msg, System.Action action)
    {
        Popup.Show("Servers Under Maintenance", msg, "Quit", action);
    }

    public static void GoToLogin()
    {
        LoadingIndicator.StaticInstance.AddProccess(
            "sLogin", LoadingIndicator.LoadingMessage.HIDDEN);

        SceneManager.LoadSceneAsync(GameStatics.LoginScene);
    }
    // =================================
}
