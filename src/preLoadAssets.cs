/*
 * Starts loading the Shan lobby and slot scenes in the background as soon as this object starts,
 * holding each one just before activation so that switching later is quick. ActivateShanLobby or
 * ActivateSlot then releases one of them. Both require StartLoading to have run, since the
 * operations are null until then.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PreLoadAssets : MonoBehaviour
{
    public static PreLoadAssets instance;

    AsyncOperation asyncScene;
    AsyncOperation asyncLobbyScene;
    AsyncOperation asyncLoginScene;
    AsyncOperation asyncShanLobby;
    AsyncOperation asyncBaccartScene;
    AsyncOperation asyncBlackJackScene;
    AsyncOperation asyncSlotScene;
    AsyncOperation asyncSlot2Gameplay;
    AsyncOperation asyncSlot3Gameplay;
    AsyncOperation asyncSlot4Gameplay;
    AsyncOperation asyncSlot5Gameplay;
    AsyncOperation asyncAmericanRouletteTimerScene;
    AsyncOperation asyncEuropeanRouletteScene;
    AsyncOperation asyncEuropeanRouletteTimerScene;
    AsyncOperation asyncMiniRouletteTimerScene;
    AsyncOperation asyncMiniRouletteScene;
    AsyncOperation asyncAmericanRouletteScene;

    void OnEnable()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        StartLoading();
    }

    public void StartLoading()
    {
        StartCoroutine("LoadShanLobby");
        StartCoroutine("LoadSlot");
    }

    IEnumerator LoadShanLobby()
    {

        asyncShanLobby = SceneManager.LoadSceneAsync(GameStatics.ShanLobbyScene);
        // With activation held, the operation does not finish, so the yield and the log below wait
        // until an Activate method releases it.
        asyncShanLobby.allowSceneActivation = false;

        yield return asyncShanLobby;
        Debug.Log("loaded");
    }



    IEnumerator LoadSlot()
    {

        asyncSlotScene = Application.LoadLevelAsync(GameStatics.SlotScene);
        asyncSlotScene.allowSceneActivation = false;

        yield return asyncSlotScene;
        Debug.Log("loaded");
    }


    public void ActivateShanLobby()
    {
        Debug.Log("ShanLobby");
        asyncShanLobby.allowSceneActivation = true;

    }

    public void ActivateSlot()
    {
        Debug.Log("Slot");
        // Set before activation, so the theme key is already in place when the slot scene loads.
        SlotMachine.currentThemeKey = "barbarian";
        asyncSlotScene.allowSceneActivation = true;

        Destroy(GameObject.Find("ShanLobby(is lodding)"));

    }


}
