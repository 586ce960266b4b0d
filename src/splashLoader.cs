/*
 * Loads the login scene about four seconds after this splash scene starts, through two chained
 * coroutines.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class splashLoader : MonoBehaviour {
	public float letterPause;
	public Slider Slidervalue;


	// Use this for initialization
	void Start () {

		StartCoroutine (BeginLoading ());
	
	}
	IEnumerator BeginLoading(){
		yield return new WaitForSeconds (0f);
        StartCoroutine(Loadscene());
    }
    IEnumerator Loadscene()
    {
        yield return new WaitForSeconds(4f);
        SceneManager.LoadScene(GameStatics.LoginScene);
    }
}
