/*
 * Logs the exit, then quits the application when OnExit is called.
 */
using UnityEngine;

public class Exit : MonoBehaviour {
	public void OnExit(){
		Debug.Log("Appication Quit");
		Application.Quit();
	}
}
