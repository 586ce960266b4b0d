using UnityEngine;

namespace BaccaratTimer
{
    public class LogOut : MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// Asks SFS to log out and only logs the outcome. Scene changes are not made here.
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
}
