/*
 * On enable, fills an empty clip from AudioPlayer.Audios by audioKey, plays it when playOnAwake is
 * set, and mutes it unless effects are on.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioSFXSource : MonoBehaviour {
	private AudioSource _aud;
	/// <summary>
	/// Looked up once on first use and then cached.
	/// </summary>
	private AudioSource aud {
		get {
			if(_aud == null)
				_aud = GetComponent<AudioSource>();
			return _aud;
		}
	}
	public string audioKey = string.Empty;

    private void OnEnable() {
        if (aud.clip == null && !string.IsNullOrEmpty(audioKey) && AudioPlayer.Audios.ContainsKey (audioKey))
            aud.clip = AudioPlayer.Audios[audioKey].clip;
        
        if (aud.clip != null && aud.playOnAwake)
            aud.Play();
        aud.mute = ! AudioPlayer.instance.effectsOn;
    }
}
