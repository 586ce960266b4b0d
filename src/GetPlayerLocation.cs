/*
 * Reads the device's GPS position each time the component is enabled and, when that succeeds,
 * looks up city and state names through the Google Maps geocoding web service. Results go into
 * static fields so any code can read them. Latitude and longitude keep their preset values unless
 * a fix is obtained, and GameHandlers sends them with social logins. The coroutine stops quietly
 * when location is disabled, initialization times out or the service fails. The loader is hidden
 * and the login button enabled on enable, and again after a completed lookup.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GetPlayerLocation : MonoBehaviour
{
    public static string playerLocation;

    public static float playerLatitude_;
    public static float playerLongitude_;

    /// <summary>
    /// Preset coordinates that remain in use until a location fix overwrites them.
    /// </summary>
    public static float playerLatitude = 26.9124f;
    public static float playerLongitude = 75.7870f;

    public static string cityName = string.Empty;
    public static string stateName = string.Empty;

    public GameObject loader;
    public GameObject loginButton;

    private void OnEnable()
    {
        // Both scene references are optional; each is checked for null so the component works in
        // scenes that lack them.
        if (loader != null)
            loader.SetActive(false);
        if (loginButton != null)
        {
            loginButton.GetComponent<UnityEngine.UI.Button>().interactable = true;
        }
        StartCoroutine(LoactionTraceStart());
    }

    private void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }

    System.Collections.IEnumerator LoactionTraceStart()
    {
        yield return new WaitForSeconds(.3f);
        // With location disabled by the user, the service is never started and the preset
        // coordinates remain.
        if (!Input.location.isEnabledByUser)
        {
            if (loader != null)
                loader.SetActive(false);
            if (SceneManager.GetActiveScene().name != GameStatics.SplashScene)
            {
            }
            yield break;
        }
        // Start service before querying location
        Input.location.Start();
        // Wait until service initializes
        int maxWait = 100;
        while (Input.location.status == LocationServiceStatus.Initializing && maxWait > 0)
        {
            Debug.Log(maxWait.ToString());
            yield return new WaitForSeconds(1);
            maxWait--;
        }
        Debug.Log("inside");
        // Service didn't initialize in time
        if (maxWait < 1)
        {
            Input.location.Stop();
            if (loader != null)
                loader.SetActive(false);
            yield break;
        }
        // Connection has failed
        if (Input.location.status == LocationServiceStatus.Failed)
        {
            Input.location.Stop();
            if (loader != null)
                loader.SetActive(false);
            if (SceneManager.GetActiveScene().name != GameStatics.SplashScene)
            {
            }
            yield break;
        }
        else
        {
            // Access granted and location value could be retrieved
            Debug.Log(
                "Location: " +
                Input.location.lastData.latitude + " " +
                Input.location.lastData.longitude + " " +
                Input.location.lastData.altitude + " " +
                Input.location.lastData.horizontalAccuracy + " " +
                Input.location.lastData.timestamp);
            playerLocation = string.Empty + Input.location.lastData.latitude + " " + Input.location.lastData.longitude + " " + Input.location.lastData.altitude + " " + Input.location.lastData.horizontalAccuracy + " " + Input.location.lastData.timestamp;
            Debug.Log("playerLatitude" + Input.location.lastData.latitude);
            Debug.Log("playerLongitude" + Input.location.lastData.longitude);
            // These statics are what GetCityData formats into its request and what the
            // social-login payload sends.
            playerLatitude = Input.location.lastData.latitude;
            playerLongitude = Input.location.lastData.longitude;
            // The coordinates are already copied into the statics, so stopping the service right
            // after starting the lookup does not affect it.
            StartCoroutine(GetCityData());
            Input.location.Stop();
        }
    }

    System.Collections.IEnumerator GetCityData()
    {
        string getLocationService = @"https://maps.googleapis.com/maps/api/geocode/json?latlng={0},{1}&key=YOUR_GOOGLE_MAPS_API_KEY";
        // Invariant culture keeps the dot decimal separator in the URL, for example 26.9124 rather
        // than 26,9124, whatever the device locale.
        string FinalService = string.Format(System.Globalization.CultureInfo.InvariantCulture, getLocationService, playerLatitude, playerLongitude);

        yield return null;

        using WWW www = new WWW(FinalService);
        yield return www;
        Debug.Log(" output" + www.text);
        // A network error or empty body ends the lookup with city and state unchanged, and the
        // loader and button are not touched on this path.
        if (!string.IsNullOrEmpty(www.error) || string.IsNullOrEmpty(www.text))
            yield break;
        int cityIndex = -1;
        int stateIndex = -1;
        var N = SimpleJSON.JSON.Parse(www.text);
        var data = N["results"].AsArray;
        // Only the first result is examined; with no results the names stay as they were.
        if (data.Count == 0)
            yield break;
        var getComponents = data[0]["address_components"].AsArray;
        // Every component is scanned and an index is overwritten on each match, so if two
        // components carry the same type, the later one wins.
        for (int i = 0; i < getComponents.Count; i++)
        {
            var types = getComponents[i]["types"].AsArray;
            Debug.Log("type : " + types.Count);
            for (int j = 0; j < types.Count; j++)
            {
                if (types[j].Value == "administrative_area_level_2")
                {
                    cityIndex = i;
                }

                if (types[j].Value == "administrative_area_level_1")
                {
                    stateIndex = i;
                }
            }
        }
        // An index still at -1 means no component had that type, and the previous name is kept.
        if (cityIndex >= 0)
            cityName = getComponents[cityIndex]["long_name"];
        if (stateIndex >= 0)
            stateName = getComponents[stateIndex]["long_name"];
        if (loginButton != null)
        {
            loginButton.GetComponent<UnityEngine.UI.Button>().interactable = true;
        }
        if (loader != null)
            loader.SetActive(false);
    }

    public void RecordSound()
    {
        Debug.Log("sound recording!!");
    }
}
