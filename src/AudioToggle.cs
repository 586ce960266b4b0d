/*
 * On enable, syncs a UI Toggle with the effects or music setting, and writes the user's changes
 * back through AudioPlayer.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioToggle : MonoBehaviour {
	Toggle toggle;
	public bool toggleSFX, toggleMusic;
	void OnEnable () {
		// The listener is added only once, so enabling the object again does not add duplicates.
		if(toggle == null) {
			toggle = GetComponent<Toggle>();
			toggle.onValueChanged.AddListener(OnToggle);
		}
		if(toggleSFX)
			toggle.isOn = AudioPlayer.instance.effectsOn;
		if(toggleMusic)
			toggle.isOn = AudioPlayer.instance.musicOn;

	}

	void OnToggle (bool b) {
		if(toggleSFX)
			AudioPlayer.SetFx(b);
		if(toggleMusic)
			AudioPlayer.SetMusic(b);
	}


}
