// Stand-in for UnityEngine's audio: AudioSource prints `sound <clip name>` where a speaker would play it; AudioMixer holds its values.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            if (clip != null) Console.WriteLine("sound " + clip.name);
        }
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip c) { if (c != null) Console.WriteLine("sound " + c.name); }
        public void PlayOneShot(AudioClip c, float volumeScale) => PlayOneShot(c);
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> values = new Dictionary<string, float>();
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}
