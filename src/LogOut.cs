using UnityEngine;
using UnityEngine.UI;

public class LogOut : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Only logs the outcome; it neither disconnects nor changes scene.
    /// </summary>
    public void sfslogout()
    {
        SFS.Logout(successCall, failureCall);
    }
    public void successCall()
    {
        Debug.Log("Logout SuccessFull");
    }

    public void failureCall(string error)
    {
        Debug.Log("LogOutFailed");

        Debug.Log(error);

    }
}
