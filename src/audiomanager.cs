/*
 * Plays music: Awake gives each Sound its own AudioSource on this object, and Start plays the
 * entry named "Music".
 */
using UnityEngine;

public class audiomanager : MonoBehaviour
{
    public Sound[] sounds;

    public static audiomanager instance;

    void Awake()
    {
        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            // The volume comes from the stored music setting rather than the Sound's own volume
            // field.
            s.source.volume = PlayerPrefs.GetFloat("musicvolume");
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
        }
    }

    void Start()
    {
        Play("Music");


    }

    public void Play(string name)
    {
        Sound s = System.Array.Find(sounds, sound => sound.name == name);
        s.source.Play();
    }


}
