/*
 * Support form: validates the email, mobile and query fields, then posts them to the server's
 * support web service and shows either the server's reply or an error. OnEnable clears the form
 * each time it appears. OnSupportSubmit runs its checks in order and stops at the first failure,
 * so only a fully valid form starts the Support coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using System.Net.Mail;
using System.Text.RegularExpressions;
public class SupportScript : MonoBehaviour {

    public GameObject submitted, supportPanel;
    public InputField emailField, mobileField, queryField;
    public Text submittedText, error;
    public GameObject[] supportObject;

    string supportService = "http://"+SFS.databaseAddress+"/primecasino_admin/index.php/Web_service/support";
	// Use this for initialization
	void Start () {
		
	}
	/// <summary>
	/// Runs every time the object is enabled, so reopening support starts with an empty form and a
	/// hidden confirmation.
	/// </summary>
	void OnEnable(){
		if (submitted.activeSelf)
		{
			submitted.gameObject.SetActive(false);
		}
		
		emailField.text = string.Empty;
		mobileField.text = string.Empty;
		queryField.text = string.Empty;
		submittedText.text = string.Empty;
		error.text = string.Empty;

	}

	// Update is called once per frame
	void Update () {
		
	}

	public void OnSupportButtonClick()
    {
        supportPanel.SetActive(true);

    }
     public void OnSupportPanelClose()
    {
        supportPanel.SetActive(false);

    }

    public void OnSupportSubmit()
    {
        if (string.IsNullOrEmpty(emailField.text))
        {
            print("enter valid email");
            error.text = "Enter email Id!";
            // Each failure shows one message, hands Delayed.Function a callback with 2 that clears
            // it again, then returns before the later checks.
            Delayed.Function(() =>
            {
                error.text = string.Empty;
            }, 2);
            return;
        }
        if (!IsValidEmail(emailField.text))
        {
            error.text = "Enter valid email Id!";
            Delayed.Function(() =>
            {
                error.text = string.Empty;
            }, 2);
            return;
        }
        if (string.IsNullOrEmpty(mobileField.text))
        {
            error.text = "Enter mobile number!";
            Delayed.Function(() =>
            {
                error.text = string.Empty;
            }, 2);
            return;
        }
        // Only the length is checked: exactly ten characters pass, while 9 or 11 fail.
        if (mobileField.text.Length != 10)
        {
            error.text = "Mobile number should be of 10 number!";
            Delayed.Function(() =>
            {
                error.text = string.Empty;
            }, 2);
            return;
        }
        if (string.IsNullOrEmpty(queryField.text))
        {
            error.text = "Enter query!";
            Delayed.Function(() =>
            {
                error.text = string.Empty;
            }, 2);
            return;
        }
        // Both calls use the method name because Unity's StopCoroutine by string only stops
        // coroutines started by string; a repeated submit restarts the request instead of running
        // two.
        StopCoroutine("Support");
        StartCoroutine("Support");
    }
    public void closeSubmittedPanel()
    {
        submitted.SetActive(false);
    }

    [System.Serializable]
    public class LoadSupport
    {
        public string status;
        public string msg;
    }

    /// <summary>
    /// Waits one frame and posts the four fields as form data. On an HTTP or network failure it
    /// shows a retry message and stops.
    /// </summary>
    IEnumerator Support()
    {
        yield return null;
        Dictionary<string, string> dict = new Dictionary<string, string>();
        WWWForm form = new WWWForm();

        dict.Add("emailID", emailField.text);
        dict.Add("phoneNumber", mobileField.text);
        dict.Add("deviceType", "android");
        dict.Add("supportMessage", queryField.text);

        using UnityWebRequest request = UnityWebRequest.Post(supportService, dict);//Path where you pass parameter to backend

        Debug.Log("Web : " + supportService);

        yield return request.Send();

        print(request.downloadHandler.text);//this is the response from backend

        if (request.isNetworkError || request.isHttpError)//In case if request fails then this will execute
        {
            print("error in service!!"); //Error msg
            error.text = "Failed to send, try again!";
            yield break;
        }

        LoadSupport response = JsonUtility.FromJson<LoadSupport>(request.downloadHandler.text);//In this way we pass response to fromjson 
        // Status "1" is success: it plays the sound, shows the confirmation with the server's msg
        // and closes the form. Anything else shows msg as the error.
        if (response.status == "1")
        {
            AudioPlayer.PlaySFX("query", 0f);
            submitted.gameObject.SetActive(true);
            Debug.Log("msg=== : " + response.msg);
            submittedText.text = response.msg;
            supportPanel.SetActive(false);
        }
        else
        {
            if (submitted.activeSelf)
            {
                submitted.gameObject.SetActive(false);
            }
            error.text = response.msg;
            print("error");
        }
    }

    /// <summary>
    /// Accepts any string the MailAddress constructor parses without throwing.
    /// </summary>
    public bool IsValid(string emailaddress)
    {
        try
        {
            MailAddress m = new MailAddress(emailaddress);

            return true;
        }
        catch (System.Exception)
        {
            return false;
        }
    }
 
   private bool IsValidEmail(string email)
    {
        return Regex.IsMatch(email, @"^[\w!#$%&'*+\-/=?\^_`{|}~]+(\.[\w!#$%&'*+\-/=?\^_`{|}~]+)*@((([\-\w]+\.)+[a-zA-Z]{2,})|(([0-9]{1,3}\.){3}[0-9]{1,3}))\z");
    }
}
