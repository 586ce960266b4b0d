/*
 * Runs the lobby's game-picking sequence. While enabled it listens for GameTitle.Clicked and
 * accepts only the first click. It then fades out the titles, shows and plays that title's
 * loading-screen and door tweens, waits for the loading tween's duration plus three more seconds,
 * and starts loading the title's gameplay scene. loadingGame is reset on enable, so the one-click
 * guard lasts for one enable cycle.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameSelection : MonoBehaviour
{
    public CanvasGroupFade gameTitlesCanvasGroup;

    public PointScroll lobbyScroll;
    public Transform defaultScrollPoint;
    public CurveTween lobbyScaleAnim;

    private GameTitle loadingGame;

    void OnEnable()
    {
        gameTitlesCanvasGroup.FadeIn();

        loadingGame = null;
        GameTitle.Clicked += OnGameSelected;
    }

    void OnDisable()
    {
        GameTitle.Clicked -= OnGameSelected;
    }

    void OnGameSelected(GameTitle game)
    {
        // Later clicks are ignored once a game is chosen, so a second load coroutine is never
        // started.
        if (loadingGame != null)
            return;

        loadingGame = game;
        StartCoroutine(GameLoadSeq());
    }

    IEnumerator GameLoadSeq()
    {

        gameTitlesCanvasGroup.FadeOut();

        loadingGame.loadingScreenScaleAnim.gameObject.SetActive(true);
        loadingGame.loadingScreenScaleAnim.ResetTween();

        // This wait sits between showing the loading screen and starting the door tweens; with
        // scrollTime at 0 it adds nothing beyond the yield itself.
        var scrollTime = 0f;

        yield return new WaitForSeconds(scrollTime);

        loadingGame.doorOpenAnim1.StartTween();
        loadingGame.doorOpenAnim2.StartTween();

        loadingGame.loadingScreenScaleAnim.StartTween();

         yield return new WaitForSeconds(loadingGame.loadingScreenScaleAnim.duration);

		yield return new WaitForSeconds (3f);
        SceneManager.LoadSceneAsync(loadingGame.gameplayScene);
    }
}
