// Stand-in for the Unity engine's animation components (Animator, Animation, AnimationClip, the state machine
// behaviour): nothing is animated; they remember the state, clip, triggers and parameters asked of them, so
// that the log and the tests can read them. A clip that no scene or prefab stand-in gave is a blank clip of 1 s.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Nothing is really animated, unlike Unity: Animator only records the state and the last
    /// trigger, with no layers, blending or transitions, and Animation only times a clip by its
    /// length.
    /// </summary>
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class ScriptableObject : Object { }

    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }

        /// <summary>A blank clip has no curves, so sampling it changes nothing.</summary>
        public void SampleAnimation(GameObject go, float time) { }
    }

    public class RuntimeAnimatorController : Object { }

    public struct AnimatorStateInfo
    {
        internal string m_Name;
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
        public bool IsName(string name) => m_Name == name;
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        float m_StateStart;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;
        public string state { get; private set; } = "";
        public string lastTrigger { get; private set; }

        public void Play(string stateName) => Enter(stateName);
        public void Play(string stateName, int layer, float normalizedTime) => Enter(stateName);
        public void CrossFade(string stateName, float transitionDuration) => Enter(stateName);
        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) => Enter(stateName);
        public void SetTrigger(string name) => lastTrigger = name;
        public void SetFloat(string name, float value) => m_Floats[name] = value;
        public float GetFloat(string name) => m_Floats.TryGetValue(name, out float v) ? v : 0f;

        /// <summary>
        /// length is always 1 and normalizedTime is the seconds since the state was entered,
        /// ignoring speed, so it matches Unity's fraction only for a 1 s state.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { m_Name = state, length = 1f, normalizedTime = Time.time - m_StateStart };

        void Enter(string stateName)
        {
            state = stateName;
            m_StateStart = Time.time;
        }
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationClip> m_Clips = new Dictionary<string, AnimationClip>();
        float m_PlayEnd = float.NegativeInfinity;

        public AnimationClip clip { get; set; } = new AnimationClip { name = "clip" };
        public WrapMode wrapMode { get; set; }
        public string playing { get; private set; }
        public bool isPlaying => playing != null && (wrapMode == WrapMode.Loop || Time.time < m_PlayEnd);

        public void AddClip(AnimationClip added, string newName) => m_Clips[newName] = added;

        public AnimationClip GetClip(string name)
        {
            if (!m_Clips.TryGetValue(name, out AnimationClip found))
                m_Clips[name] = found = clip != null && clip.name == name ? clip : new AnimationClip { name = name };
            return found;
        }

        public bool Play() => Play(clip?.name ?? "clip");

        /// <summary>
        /// Returns true for any name, where Unity returns false if no clip has it; GetClip makes a
        /// blank 1 s clip instead.
        /// </summary>
        public bool Play(string name)
        {
            playing = name;
            m_PlayEnd = Time.time + GetClip(name).length;
            return true;
        }

        public void CrossFade(string name, float fadeLength) => Play(name);

        public void Stop() => playing = null;
    }
}
