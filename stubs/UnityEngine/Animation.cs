// Stand-in for UnityEngine's Animator and Animation: they keep their parameters, clip and enabled state; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length = 1f;
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        private static readonly Dictionary<int, string> hashes = new Dictionary<int, string>();
        public float speed = 1f;

        public static int StringToHash(string name)
        {
            int h = name.GetHashCode();
            hashes[h] = name;
            return h;
        }

        private static string Key(int id) => hashes.TryGetValue(id, out var n) ? n : id.ToString();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetBool(int id, bool value) => SetBool(Key(id), value);
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetFloat(int id, float value) => SetFloat(Key(id), value);
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) && v is float f ? f : 0f;
        public void SetTrigger(string name) => parameters[name] = true;
        public void SetTrigger(int id) => SetTrigger(Key(id));
        public bool HasTriggered(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool isPlaying { get; private set; }
        public string Playing { get; private set; }

        public bool Play() { if (clip == null) return false; Playing = clip.name; isPlaying = true; return true; }
        public bool Play(string animation) { Playing = animation; isPlaying = true; return true; }
        public void Stop() { isPlaying = false; }
    }
}
