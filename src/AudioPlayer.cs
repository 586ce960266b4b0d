using System.Collections.Generic;
using UnityEngine;

// Plays the game's sound effects by key and its music, following the sound settings.
public class AudioPlayer : MonoBehaviour
{
    public static AudioPlayer instance;
    public static Dictionary<string, AudioSource> Audios = new Dictionary<string, AudioSource>();

    public bool effectsOn = true;
    public bool musicOn = true;
    public AudioSource musicSource;

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        Audios.Clear();
        foreach (AudioSource source in GetComponentsInChildren<AudioSource>(true))
            if (source != musicSource)
            {
                // A source the scene gave no clip plays a blank clip named by its key.
                if (source.clip == null)
                    source.clip = new AudioClip { name = source.name };
                Audios[source.name] = source;
            }
    }

    public static void SetFx(bool on)
    {
        instance.effectsOn = on;
    }

    public static void SetMusic(bool on)
    {
        instance.musicOn = on;
        instance.musicSource.mute = !on;
    }

    public static void PlaySFX(string key, float delay = 0f)
    {
        AudioSource source;
        if (instance == null || !instance.effectsOn || !Audios.TryGetValue(key, out source))
            return;
        if (delay > 0f)
            source.PlayDelayed(delay);
        else
            source.Play();
    }
}
