using UnityEngine;

// Plays the game's sounds: source for effects, mainSource for UI and shots.
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance = null;

    AudioSource source;
    AudioSource mainSource;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        // Both sources must exist before Start calls SourceOnOrOff, which Awake ensures by running
        // first.
        source = gameObject.AddComponent<AudioSource>();
        mainSource = gameObject.AddComponent<AudioSource>();
    }

    void Start()
    {
        SourceOnOrOff(SaveData._instance.player.IsAudio);
    }

    public void SourcePlay(string name)
    {
        Play(source, name);
    }

    public void MainSourcePlay(string name)
    {
        Play(mainSource, name);
    }

    void Play(AudioSource audioSource, string name)
    {
        AudioClip clip = Resources.Load<AudioClip>("Sounds/" + name);
        // A name with no clip under Resources/Sounds plays nothing and raises no error.
        if (clip != null)
        {
            // PlayOneShot lets clips overlap on the same source instead of cutting off the one
            // already playing.
            audioSource.PlayOneShot(clip);
        }
    }

    public void SourceOnOrOff(bool on)
    {
        source.mute = !on;
        mainSource.mute = !on;
    }
}
