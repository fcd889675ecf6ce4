// Stand-in for Unity's engine API (not Unity itself): an Animator with integer and bool
// parameters. The host gives it clips: for a parameter's value, a length and named events at times
// (Unity's animation events), sent to the behaviours of its object as the clip plays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    [Serializable]
    public class AnimationClip : Object
    {
        public string parameter;
        public int value;
        public float length;
        public bool loop;
        public List<(float time, string function, int? arg)> events = new List<(float, string, int?)>();
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        public AnimatorUpdateMode updateMode;
        [SerializeField] List<AnimationClip> clips = new List<AnimationClip>();
        readonly Dictionary<string, int> parameters = new Dictionary<string, int>();
        AnimationClip playing;
        float clipTime;
        int generation;

        /// <summary>Host side: the clip that plays while the parameter holds this value (bools are 0 and 1).</summary>
        public AnimationClip AddClip(string parameter, int value, float length, bool loop = false, params (float time, string function, int? arg)[] events)
        {
            var clip = new AnimationClip { name = parameter + "=" + value, parameter = parameter, value = value, length = length, loop = loop };
            clip.events.AddRange(events);
            clips.Add(clip);
            return clip;
        }

        public void SetInteger(string name, int value) => Set(name, value);
        public void SetBool(string name, bool value) => Set(name, value ? 1 : 0);
        public int GetInteger(string name) => parameters.TryGetValue(name, out int v) ? v : 0;
        public bool GetBool(string name) => GetInteger(name) != 0;

        void Set(string name, int value)
        {
            if (parameters.TryGetValue(name, out int old) && old == value) return;
            parameters[name] = value;
            AnimationClip clip = clips.FirstOrDefault(c => c.parameter == name && c.value == value);
            if (clip != null || (playing != null && playing.parameter == name))
            {
                playing = clip;
                clipTime = 0;
                generation++;
            }
        }

        /// <summary>Plays the current clip on by one frame, sending the events it passes.</summary>
        internal void Advance()
        {
            if (playing == null) return;
            float dt = (updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime) * speed;
            if (dt <= 0) return;
            AnimationClip clip = playing;
            int gen = generation;
            float from = clipTime, to = clipTime + dt;
            if (to < clip.length || (clip.loop && clip.length <= 0))
            {
                if (Fire(clip, gen, from, to, false)) clipTime = to;
                return;
            }
            if (!Fire(clip, gen, from, clip.length, true)) return;
            if (clip.loop)
            {
                clipTime = to - clip.length;
                if (!Fire(clip, gen, 0, clipTime, false)) return;
            }
            else
            {
                playing = null;
            }
        }

        bool Fire(AnimationClip clip, int gen, float from, float to, bool toEnd)
        {
            foreach (var e in clip.events.Where(e => e.time >= from && (e.time < to || (toEnd && e.time <= to))).OrderBy(e => e.time))
            {
                foreach (MonoBehaviour mb in gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    Host.Send(mb, e.function, e.arg ?? 0);
                }
                if (gen != generation || destroyed || !enabled || !gameObject.activeInHierarchy) return false;
            }
            return true;
        }
    }
}
