/*
 * Sends a password-reset request for the typed email address through the web service layer and
 * shows the outcome in a self-clearing alert. An empty field is rejected locally without any
 * request. An exception thrown while building the request is reported to the game server's error
 * log rather than propagating.
 */
using UnityEngine;
using UnityEngine.UI;
using Sfs2X.Entities.Data;
using Sfs2X.Entities;

public class Forgot_password : MonoBehaviour
{
    public InputField input_Email_Id;
    public Text alert;
    public Button forgot_Password_Button;

    public void HideAlert()
    {
        alert.text = string.Empty;
    }

    // Use this for initialization
    void OnEnable()
    {
        forgot_Password_Button.onClick.AddListener(On_Forgot_Password);
    }

    void OnDisable()
    {
        forgot_Password_Button.onClick.RemoveListener(On_Forgot_Password);
    }


    public void On_Forgot_Password()
    {
        try
        {
            // Only a null or empty string is rejected; the address format is not checked.
            if (string.IsNullOrEmpty(input_Email_Id.text))
            {
                alert.text = "Please Enter E-mail ID";
                Invoke("HideAlert", 2f);
                return;
            }
            new WebServices.ForgotPasswordRequest(input_Email_Id.text, "email",
            (response) =>  // on success
            {
                OnForgotPasswordSuccess(response);
            },
            (error) => // on failure  
            {
                OnForgotPasswordFail(error);
            });
        }
        catch (System.Exception e) { 
            // The method and class names are passed as fixed strings so the stored error records
            // where it came from; the report's own outcome is only logged.
            GameHandlers.Auth.ErrorHandlingRequest("On_Forgot_Password", "Forgot_password", e.ToString(),ErrorHandlingSuccess,ErrorHandlingFail);
        }
    }

    public void ErrorHandlingSuccess(SFSObject dataObj, Sfs2X.Entities.Room room)
    {
        Debug.Log("ErrorHandlingSuccess");
    }

    public void ErrorHandlingFail(string error)
    {
        Debug.Log("ErrorHandlingFail" + error);
    }

    void OnForgotPasswordSuccess(string msg)
    {
        alert.text = msg;
        Invoke("HideAlert", 2f);
        // Only success clears the field, so after a failure the address stays in place for another
        // try.
        Clear_fields();
    }

    void OnForgotPasswordFail(string msg)
    {
        alert.text = msg;
        Invoke("HideAlert", 2f);
    }

    public void Clear_fields()
    {
        input_Email_Id.text = string.Empty;
    }
}
