using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Checks the server for a newer build whenever the app regains focus or resumes, then offers to
/// download or install the APK.
/// </summary>
public class BuildUpdater : MonoBehaviour
{


	public string deviceType { get { return "android"; } }


	public string downloadUrl { get { return "http://" + SFS.databaseAddress + "/downloads/Tripplechance.apk"; } }


	public string currentVersion { get { return Application.version; } }


	public string latestVersion = string.Empty;


	void OnApplicationPause(bool paused)
	{
		if (!paused) GetLatestVersion();
	}


	void OnApplicationFocus(bool hasFocus)
	{
		if (hasFocus) GetLatestVersion();
	}


	void GetLatestVersion()
	{
        if (string.IsNullOrEmpty(deviceType))
        {
            Logs.Add.Info("Version updgrade not supported on this device");
            return;
        }

        // The fetched version is cached, so the server is asked only once per session; later
        // resumes compare against the cached value.
        if (string.IsNullOrEmpty(latestVersion))
        {
            LoadingIndicator.StaticInstance.AddProccess("buildVer", "Checking for latest version");

            new WebServices.LatestBuildVersionsInfo(deviceType, OnVersionServiceResponse, OnVersionServiceFail);
        }
        else
        {
            CheckVersion();
        }
    }


	/// <summary>
	/// Hides the spinner before comparing so the update popup is not shown under it.
	/// </summary>
	void OnVersionServiceResponse(string version)
	{
        LoadingIndicator.StaticInstance.RemoveProccess("buildVer");
        latestVersion = version;

        CheckVersion();
    }


	/// <summary>
	/// On failure latestVersion stays empty, so the next resume or focus asks the server again.
	/// </summary>
	void OnVersionServiceFail(string error)
	{
		LoadingIndicator.StaticInstance.RemoveProccess("buildVer");
	}


	/// <summary>
	/// Compared part by part when both strings parse as versions, e.g. "1.10" vs "1.9" or "1.2.1" vs
	/// "1.2" is outdated. Strings that fail to parse, like "2", fall back to plain inequality, so any
	/// difference counts as outdated.
	/// </summary>
	void CheckVersion()
	{
        bool isOutdated = false;

		Version latVer, curVer;

		if (Version.TryParse(latestVersion, out latVer) && Version.TryParse(currentVersion, out curVer))
		{
			// compare as versions
			if (latVer > curVer) isOutdated = true;
		}
		else if (!latestVersion.Equals(currentVersion))
		{
			// do a hard string comparison
			isOutdated = true;
		}

		if (isOutdated)
		{
			// -1 means no download has started in this session.
			if (androidDownloadId == -1L)
			{
				DownloadPrompt();
			}
			else if (AndroidDownloadManager.GetStatus(androidDownloadId).Contains("SUCCESS"))
			{
				Popup.Show("Update Available", "An update is ready to install.\nInstall now for the best experience", "Install",
					() => AndroidDownloadManager.OpenFile(androidDownloadId));
			}
			// A download still running is left to Download_c; a failed one is offered again.
			else if (AndroidDownloadManager.GetStatus(androidDownloadId).Contains("FAILED"))
			{
				DownloadPrompt();
			}
		}
	}

	public long androidDownloadId = -1;

	public void DownloadPrompt()
	{
		Popup.Show(
			"Update Available", "An update is available to download.\nDownload it now for the best experience", "Download", 
			() => StartCoroutine("Download_c")
		);
    }

	/// <summary>
	/// Polls the download once a second until it reports success, then opens the file, or failure.
	/// </summary>
	IEnumerator Download_c()
	{
		androidDownloadId = AndroidDownloadManager.StartDownload(downloadUrl, Application.productName + ".apk");

		LoadingIndicator.StaticInstance.AddProccess("dlUpdate", "Downloading, please wait...");

		while (true)
		{
			yield return new WaitForSeconds(1);

			// The status line is removed and re-added each pass so its text shows the latest
			// status.
			LoadingIndicator.StaticInstance.RemoveProccess("dlUpdate");

			try
			{
				if (AndroidDownloadManager.GetStatus(androidDownloadId).Contains("SUCCESS"))
				{
					AndroidDownloadManager.OpenFile(androidDownloadId);
					break;
				}

				if (AndroidDownloadManager.GetStatus(androidDownloadId).Contains("FAILED"))
				{
					Toast.Show("Download failed.");
					break;
				}

				LoadingIndicator.StaticInstance.AddProccess("dlUpdate", string.Format("Downloading File. Status: {0}", AndroidDownloadManager.GetStatus(androidDownloadId)));
			}
			catch (Exception e)
			{
				LoadingIndicator.StaticInstance.AddProccess("dlUpdate", e.Message);
			}
		}
	}

}
