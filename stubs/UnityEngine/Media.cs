// A stand-in for the Unity engine, not the engine: renderer, animator and audio, with blank
// placeholders for art and sound.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class Material : Object
    {
        public Material(string name) => this.name = name;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
    }

    /// <summary>
    /// Holds clips that the host gives it: a trigger starts its clip, and when the clip ends its
    /// animation event calls a method on the animator's GameObject.
    /// </summary>
    public class Animator : Behaviour
    {
        readonly List<(string trigger, float length, string eventMethod)> clips = new List<(string, float, string)>();

        public void AddClip(string trigger, float length, string eventMethod) => clips.Add((trigger, length, eventMethod));

        public void SetTrigger(string name)
        {
            foreach (var clip in clips.Where(c => c.trigger == name))
                Engine.Schedule(this, clip.length, () => Engine.SendToObject(gameObject, clip.eventMethod));
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
        public float length { get; }
    }

    /// <summary>Playing prints one line with the clip's name and the volume, as a sound device's stand-in.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop;
        double startedAt = double.NaN;

        public bool isPlaying => !double.IsNaN(startedAt) && (loop || Engine.realTime < startedAt + clip.length);

        public void Play()
        {
            startedAt = Engine.realTime;
            Console.WriteLine($"[sound] {clip.name} at volume {volume.ToString(CultureInfo.InvariantCulture)}");
        }

        public void Stop() => startedAt = double.NaN;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object { }
}
