// Stand-in for UnityEngine.Animation, AnimationState, AnimationClip and WrapMode: named clips with
// a length and a wrap mode whose time advances with game time. Nothing is sampled onto the
// transforms. A Once/Default clip stops (and rewinds) at its end; Loop/PingPong go on;
// ClampForever stays playing at its end. A clip's AnimationEvents send their function to the
// animated object when the clip's time passes theirs, as the scene's clips do in Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationClip : Object
    {
        public float length { get; }
        public WrapMode wrapMode;
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
        // Host-facing: Unity imports clips from assets; here the host makes them with a length.
        public AnimationClip(string name, float length, WrapMode wrapMode = WrapMode.Default) { this.name = name; this.length = length; this.wrapMode = wrapMode; }
        public void AddEvent(AnimationEvent evt) => events.Add(evt);
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    [Serializable]
    public class AnimationState
    {
        internal Animation owner;
        internal AnimationClip clip;
        public string name;
        public float time, speed = 1f;
        public WrapMode wrapMode;
        public bool enabled;
        public float length => clip.length;
        public float normalizedTime { get => length > 0 ? time / length : 0; set => time = value * length; }
        internal WrapMode Mode => wrapMode != WrapMode.Default ? wrapMode : clip.wrapMode != WrapMode.Default ? clip.wrapMode : owner.wrapMode;
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;
        List<AnimationState> states = new List<AnimationState>();
        [NonSerialized] bool wasActive;

        public AnimationState this[string name] => states.FirstOrDefault(s => s.name == name);
        public void AddClip(AnimationClip clip, string newName)
        {
            states.RemoveAll(s => s.name == newName);
            states.Add(new AnimationState { owner = this, clip = clip, name = newName });
            if (this.clip == null) this.clip = clip;
        }
        public bool isPlaying => states.Any(s => s.enabled);
        public bool IsPlaying(string name) => this[name]?.enabled == true;
        // Plays the named clip from where it is (a stopped clip is at its start) and stops the others.
        public bool Play(string animation)
        {
            var st = this[animation];
            if (st == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
            foreach (var s in states) if (s != st && s.enabled) { s.enabled = false; s.time = 0; }
            st.enabled = true;
            return true;
        }
        public bool Play()
        {
            if (clip == null) return false;
            if (!states.Any(s => s.clip == clip)) AddClip(clip, clip.name);
            return Play(states.First(s => s.clip == clip).name);
        }
        public void Stop() { foreach (var s in states) { s.enabled = false; s.time = 0; } }

        internal void Tick(float dt)
        {
            bool active = enabled && gameObject.activeInHierarchy;
            if (active && !wasActive && playAutomatically && !isPlaying) Play();
            wasActive = active;
            if (!active) return;
            foreach (var s in states.Where(s => s.enabled).ToArray())
            {
                float before = s.time;
                s.time += dt * s.speed;
                foreach (var e in s.clip.events)
                    if (before < e.time && e.time <= s.time) gameObject.SendMessage(e.functionName, null, SendMessageOptions.DontRequireReceiver);
                var mode = s.Mode;
                if ((mode == WrapMode.Once || mode == WrapMode.Default) && s.length > 0 && (s.time >= s.length || s.time < 0)) { s.enabled = false; s.time = 0; }
                else if (mode == WrapMode.ClampForever) s.time = Mathf.Clamp(s.time, 0, s.length);
            }
        }
    }
}
