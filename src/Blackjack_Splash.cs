/*
 * Waits half a second, then loads the login scene asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Blackjack_Splash : MonoBehaviour
{
    void Start()
    {
        Delayed.Function(() =>
        {
            SceneManager.LoadSceneAsync(GameStatics.LoginScene);
        }, .5f);
    }
}
