using UnityEngine;

public class audiomanagerEffects : MonoBehaviour
{
    public Sound[] sounds;

    /// <summary>
    /// True from Play until the clip's length elapses or Stop runs. PlayerMovement reads it to hold
    /// off death and fall triggers.
    /// </summary>
    public bool soundisplaying;

    public static audiomanagerEffects instance;

    void Awake()
    {
        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.volume = PlayerPrefs.GetFloat("effectsvolume");
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
        }
    }

    void Update()
    {
        foreach (Sound s in sounds)
        {
            // The saved effects volume is re-read every frame, so slider changes apply at once.
            s.source.volume = PlayerPrefs.GetFloat("effectsvolume");
        }
    }

    public void Play(string name)
    {
        Sound s = System.Array.Find(sounds, sound => sound.name == name);
        s.source.Play();
        soundisplaying = true;
        // Invoke schedules ClipEnded by its method name, so renaming that method silently stops
        // the reset. An earlier clip's reset is cancelled, so it cannot end this one early.
        CancelInvoke("ClipEnded");
        Invoke("ClipEnded", s.source.clip.length);
    }

    public void Stop(string name)
    {
        Sound s = System.Array.Find(sounds, sound => sound.name == name);
        s.source.Stop();
        soundisplaying = false;
    }

    public void ClipEnded()
    {
        soundisplaying = false;
    }
    
}
