// Throwaway copy for this branch's tests only, until the login helper's src/WebServices.cs is merged (then
// Tests.csproj drops this file and src/BuildUpdater.cs from the test build): the version request as Splash makes it.
using System;
using SimpleJSON;
using UnityEngine;

public static class WebServices
{
    public class LatestBuildVersionsInfo
    {
        public LatestBuildVersionsInfo(string deviceType, Action<string> onVersion, Action<string> onFailure)
        {
            WWWForm form = new WWWForm();
            form.AddField("device_type", deviceType);
            Wait(new WWW("http://" + SFS.databaseAddress + "/primecasino_admin/index.php/Web_service/get_version_blackjack", form), onVersion, onFailure);
        }

        static void Wait(WWW www, Action<string> onVersion, Action<string> onFailure)
        {
            if (!www.isDone) Player.After(0f, () => Wait(www, onVersion, onFailure));
            else if (www.error != null) onFailure(www.error);
            else if (JSON.Parse(www.text)["status"].AsInt == 1) onVersion(JSON.Parse(www.text)["app_version"].Value);
            else onFailure(www.text);
        }
    }
}
