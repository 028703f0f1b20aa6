// Stand-in for Unity's sound and animation types (AudioSource, AudioClip, Animation, AnimationClip, RuntimeAnimatorController): keep their state, play nothing.
namespace UnityEngine
{
    public class AudioClip : Object { }
    public class AudioSource : Behaviour { }
    public class AnimationClip : Object { }
    public class Animation : Behaviour { }
    public class RuntimeAnimatorController : Object { }
}
