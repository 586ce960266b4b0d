// The device's part: the app coming back to the foreground.
using System.Linq;
using UnityEngine;

public static partial class Host
{
    /// <summary>The app resumes, as on Android: OnApplicationPause(false), then OnApplicationFocus(true).</summary>
    [Command("resume")]
    static void Resume(string args)
    {
        GameObject[] active = Player.AllGameObjects().Where(g => g.activeInHierarchy).ToArray();
        foreach (GameObject go in active) go.SendMessage("OnApplicationPause", false);
        foreach (GameObject go in active) go.SendMessage("OnApplicationFocus", true);
    }
}
