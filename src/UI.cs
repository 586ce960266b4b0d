/*
 * Fills the lobby's name and balance labels when ShanLobby raises Connected. It stores sound and
 * vibration choices in PlayerPrefs and opens an exit popup on the Escape key. instance_ is set in
 * Start, which runs after OnEnable has already subscribed to Connected.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UI : MonoBehaviour
{
    [Header("Text Reference: ")]
    public Text[] playerNameText;
    public Text[] playerAmount;

    [Header("Setting : ")]
    public GameObject soundOnButton;
    public GameObject VibrationOnButton;

    [Header("Exit PopUp Handling")]
    public GameObject BackPopUp;

    public static UI instance_;

    void Start()
    {
        instance_ = this;
    }

    void OnEnable()
    {
        ShanLobby.Connected += SetUserDetails;
    }

    void OnDisable()
    {
        ShanLobby.Connected -= SetUserDetails;
    }

    public void SetUserDetails()
    {
        for (int i = 0; i < playerNameText.Length; i++)
        {
            playerNameText[i].text = "Welcome " + UserStatics.username.Value;
        }
        for (int i = 0; i < playerAmount.Length; i++)
        {
            playerAmount[i].text = UserStatics.realMoney.Value.ToString();
        }
    }

    /// <summary>
    /// An active on-button stores the key as 1. Otherwise the key is deleted, so its absence rather
    /// than a stored 0 marks the choice.
    /// </summary>
    public void OnVibrationClick()
    {
        if (VibrationOnButton.activeSelf)
        {
            PlayerPrefs.SetInt("vibrate", 1);
        }
        else
        {
            PlayerPrefs.SetInt("vibrate", 0);
            PlayerPrefs.DeleteKey("vibrate");
        }
    }

    /// <summary>
    /// Same scheme as vibration: PlayerSeat plays the deal sound only while HasKey("sound") is
    /// false, that is, after this deletes the key.
    /// </summary>
    public void OnSoundClick()
    {
        if (soundOnButton.activeSelf)
        {
            PlayerPrefs.SetInt("sound", 1);
        }
        else
        {
            PlayerPrefs.SetInt("sound", 0);
            PlayerPrefs.DeleteKey("sound");
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackPopUp.SetActive(true);
        }
    }

    public void ExitYes()
    {
        // Confirming exit loads GameStatics.LobbyScene.
        SceneManager.LoadSceneAsync(GameStatics.LobbyScene);
    }

    public void ExitNo()
    {
        BackPopUp.SetActive(false);
    }
}
