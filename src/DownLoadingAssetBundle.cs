/*
 * Downloads the table's scene asset bundle from the game server and records whether it holds the
 * expected scene. Start stores the static instance and launches the cached download. A match sets
 * blackjackScene and isSceneDownloaded for other code to read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class DownloadingAssetBundle : MonoBehaviour
{
	public static DownloadingAssetBundle instance;

	/// <summary>
	/// Cache version passed to LoadFromCacheOrDownload; changing the number makes the cached copy
	/// stale and forces a fresh download.
	/// </summary>
	public int version = 1;
	AssetBundle assetBundle;

	public string blackjackScene;
	public bool isSceneDownloaded;
	WWW bundleWWW;
	// The bundle server: the game's own server address (the GAME_SERVER setting).
	string bundleUrl { get { return "http://" + SFS.databaseAddress + "/BaccartBundle/Android/2/blackjackgamescene"; } }
	void Start()
	{
		instance = this;
		
		StartCoroutine(StartDownloadingAssetBundle());
	}

	void Update()
	{
	}

	IEnumerator StartDownloadingAssetBundle()
	{
		// LoadFromCacheOrDownload needs the cache system initialised, so this waits frame by frame
		// until it is.
		while(!Caching.ready)
			yield return null;

		//Android
		bundleWWW = WWW.LoadFromCacheOrDownload(bundleUrl, version);
		yield return bundleWWW;
		
		assetBundle = bundleWWW.assetBundle;
		bundleWWW.Dispose();

		Debug.Log("Downloading Scene.......");

		if(assetBundle != null && assetBundle.isStreamedSceneAssetBundle)
		{
			string[] sceneNames = assetBundle.GetAllScenePaths();
			// Only the first scene path is checked; for example "Assets/Scenes/BlackJack.unity"
			// reduces to "BlackJack" and matches.
			if(System.IO.Path.GetFileNameWithoutExtension(sceneNames[0]) == "BlackJack")
			{
				Debug.Log("Loading Scene");
				blackjackScene = System.IO.Path.GetFileNameWithoutExtension(sceneNames[0]);
				Debug.Log("Scene Name:" + blackjackScene);
				isSceneDownloaded = true;
			}
			else
			{
				Debug.Log("Version Not Matched or Failed to Download Assets/Scene...");
			}
			
		}
	}

	/// <summary>
	/// Downloads the same URL without the cache and scans every scene path for "Baccart", storing
	/// that name in blackjackScene on a match.
	/// </summary>
	IEnumerator DownloadAssetBundle()
    {
		UnityWebRequest req = UnityWebRequest.GetAssetBundle(bundleUrl);
		yield return req.SendWebRequest();
		Debug.Log("Scene Downloading.....");

		AssetBundle bundle = DownloadHandlerAssetBundle.GetContent(req);
		req.Dispose();
		 if(bundle.isStreamedSceneAssetBundle)
		{
			string[] sceneNames = bundle.GetAllScenePaths();
			for(int i=0; i< sceneNames.Length; i++)
			{
				if(System.IO.Path.GetFileNameWithoutExtension(sceneNames[i]) == "Baccart")
				{
					Debug.Log("Scene Downloaded......Loading Scene");
					blackjackScene = System.IO.Path.GetFileNameWithoutExtension(sceneNames[i]);
					isSceneDownloaded = true;
				}
			}

		}
		}

}
