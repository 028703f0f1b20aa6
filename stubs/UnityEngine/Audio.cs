// Stand-in for Unity's sound and animation types (AudioSource, AudioClip, Animation, AnimationClip, AnimationCurve): keep their state, play nothing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    // A source plays for its clip's length (forever when looping); nothing is heard.
    public class AudioSource : Behaviour
    {
        float m_Started = float.NegativeInfinity;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying => clip != null && (loop ? !float.IsNegativeInfinity(m_Started) : Time.time - m_Started < clip.length);
        public void Play() => m_Started = Time.time;
        public void Stop() => m_Started = float.NegativeInfinity;
    }

    public class AnimationClip : Object
    {
        public float length { get; internal set; }
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationClip> m_Clips = new Dictionary<string, AnimationClip>();
        // Scenes aren't written: a clip asked for by name is a blank one of that name.
        public AnimationClip GetClip(string name)
        {
            if (!m_Clips.TryGetValue(name, out var c)) m_Clips[name] = c = new AnimationClip { name = name };
            return c;
        }
        public bool Play() => true;
        public bool Play(string animation) => GetClip(animation) != null;
        public void Stop() { }
    }

    public class RuntimeAnimatorController : Object { }

    public struct Keyframe
    {
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
        internal float time { get; }
        internal float value { get; }
    }

    public class AnimationCurve
    {
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }
        internal Keyframe[] keys { get; }
    }
}
