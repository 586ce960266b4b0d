/*
 * Keeps a Toggle in step with AudioPlayer's sound-effects or music setting, chosen by the two
 * flags. Enabling reads the current setting into the toggle, and user changes write back through
 * SetFx or SetMusic.
 */
using UnityEngine;
using UnityEngine.UI;
using Sfs2X.Entities.Data;

public class toggelScript_Fenlario : MonoBehaviour
{
    Toggle toggle;
    public bool toggleSFX;
    public bool toggleMusic;
    public GameObject OnnButton;
    public GameObject OffButton;


    private void OnEnable()
    {
        // OnEnable runs on every activation, so the listener is added only the first time.
        if (toggle == null)
        {
            Debug.Log("b" + toggle);
            toggle = GetComponent<Toggle>();
            toggle.onValueChanged.AddListener(OnToggle);
        }
        if (toggleSFX)
        {
            Debug.Log("b" + toggle);
            // Assigning isOn after the listener exists invokes OnToggle when the value changes,
            // which writes the same setting back.
            toggle.isOn = AudioPlayer.instance.effectsOn;
        }
        if (toggleMusic)
        {
            Debug.Log("b" + toggle);
            toggle.isOn = AudioPlayer.instance.musicOn;
        }
    }

    void OnToggle(bool b)
    {
        if (toggleSFX)
        {
            AudioPlayer.SetFx(b);
            Debug.Log("b" + b);
        }
        if (toggleMusic)
        {
            AudioPlayer.SetMusic(b);
        }
    }

}
