/*
 * On start it shows a "Checking updates" loading entry. After a two-second wait, it posts the
 * device type to the server's version service and reads the JSON reply. If the reply's status is 1
 * and the server version is higher than the installed one, it shows the update popup, which can
 * open the reply's download link. A failed request shows the no-internet popup. CheckForUpdates
 * runs the same check again, but only after an internet-availability test passes.
 */
using SimpleJSON;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Splash : MonoBehaviour
{
    [SerializeField] GameObject updateRequiredPopup;
    [SerializeField] GameObject noInternetPopup;
    [SerializeField] GameObject LoaderObject;
    [SerializeField] Text Loaderstatus;

    /// <summary>
    /// Taken from the reply's app_link whenever status is 1, even if no update is needed. Download
    /// opens it.
    /// </summary>
    private string url;

    // Use this for initialization
    private void Start()
    {
        LoadingIndicator.StaticInstance.AddProccess("update", "Checking updates");
        StartCoroutine("_CheckForUpdates");
    }

    /// <summary>
    /// When enableLoader is true, the loader shows progress text. When internet is unavailable, the
    /// loader is hidden and the no-internet popup appears.
    /// </summary>
    public void CheckForUpdates(bool enableLoader)
    {
        if (enableLoader)
        {
            LoaderObject.SetActive(true);
            Loaderstatus.text = "Checking internet connectivity";
        }
        InternetConnection.Instance.CheckAvailability((bool available) =>
        {
            if (available)
            {
                if (enableLoader)
                {
                    Loaderstatus.text = "Checking for updates";
                    LoaderObject.SetActive(true);
                }
                StartCoroutine("_CheckForUpdates");
            }
            else
            {
                LoaderObject.SetActive(false);
                noInternetPopup.SetActive(true);
            }
        });
    }

    private IEnumerator _CheckForUpdates()
    {
        yield return new WaitForSeconds(2f);
        WWWForm form = new WWWForm();
        form.AddField("device_type", "android");

        WWW checkUpdatesRequest = new WWW("http://" + SFS.databaseAddress + "/primecasino_admin/index.php/Web_service/get_version_blackjack", form);
        Debug.Log("http://" + SFS.databaseAddress + "/primecasino_admin/index.php/Web_service/get_version_blackjack");
        yield return checkUpdatesRequest;
        LoaderObject.SetActive(false);
        Debug.Log("---------------------------" + checkUpdatesRequest.text);
        // A null error means the request succeeded. On any error the "update" entry is left in
        // place.
        if (checkUpdatesRequest.error == null)
        {
            JSONNode jsonData = JSON.Parse(checkUpdatesRequest.text);

            // Any status other than 1 only clears the loading entry and offers no update.
            if (jsonData["status"].AsInt == 1)
            {
               
                // Compared part by part (1.10 is newer than 1.9); a version that does not parse offers no update.
                System.Version version, newVserionCode;
                System.Version.TryParse(Application.version, out version);
                System.Version.TryParse(jsonData["app_version"].Value, out newVserionCode);
                url = jsonData["app_link"].Value;
                print("Current Version : " + version);
                print("Latest Version : " + newVserionCode);
                // For example, installed 1.0.3 and server 1.1 give 1.0.3 < 1.1, so the popup
                // appears. Equal versions only clear the loading entry.
                if (version != null && version < newVserionCode)
                {
                    LoadingIndicator.StaticInstance.RemoveProccess("update");
                    updateRequiredPopup.SetActive(true);
                    Debug.Log("iiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiii");
                }
                else
                {
                    LoadingIndicator.StaticInstance.RemoveProccess("update");
                }
            }
            else {
                LoadingIndicator.StaticInstance.RemoveProccess("update");
            }
        }
        else
        {
            noInternetPopup.SetActive(true);
        }
    }

    public void Download()
    {
        // An empty or whitespace-only link falls back to the fixed store listing.
        if (string.IsNullOrEmpty(url.Trim()))
        {
            Debug.Log("I M HERE ---------1");
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dorridor.primebaccarat");
        }
        else
        {
            Application.OpenURL(url);
            Debug.Log("url------------------" + url);
            Debug.Log("I M HERE ---------2");
        }
    }

    public void Quit()
    {
        Application.Quit();
    }
}
