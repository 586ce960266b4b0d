/*
 * One selectable game in the lobby. It holds the door and loading-screen tweens and the gameplay
 * scene name that GameSelection uses. Each time it is enabled it resets those tweens and hides the
 * loading screen, and when tapped it raises the static Clicked event with itself.
 */
using System;

using UnityEngine;
using UnityEngine.EventSystems;

public class GameTitle : MonoBehaviour, IPointerClickHandler
{
    // === Static ==========
    public static event Action<GameTitle> Clicked;
    // =================================

    public Transform scrollPoint;
    public CurveTween loadingScreenScaleAnim;
    public CurveTween doorOpenAnim1;
    public CurveTween doorOpenAnim2;
    public string gameplayScene;

    void OnEnable()
    {
        doorOpenAnim1.ResetTween();
        doorOpenAnim2.ResetTween();
        loadingScreenScaleAnim.ResetTween();
        loadingScreenScaleAnim.gameObject.SetActive(false);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // With no subscriber the click does nothing.
        if (Clicked != null)
            Clicked(this);
    }
}
