// Stand-in for Unity's animation (Animation, AnimationState, AnimationClip, AnimationEvent, Animator, AnimationCurve, Keyframe):
// clips are placeholders with a length and events; playing one records it, runs its time and fires its events.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public string stringParameter;
    }

    public class AnimationClip : Object
    {
        public float length = 1f;
        public WrapMode wrapMode;
        public List<AnimationEvent> m_Events = new List<AnimationEvent>();
    }

    public class AnimationState
    {
        public AnimationClip clip;
        public string name;
        public float time;
        public float speed = 1f;
        public float weight;
        public bool enabled;
        public WrapMode wrapMode;
        public float length { get { return clip.length; } }
        public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
    }

    public class Animation : Behaviour, System.Collections.IEnumerable
    {
        public AnimationClip clip;
        public bool playAutomatically = true;
        WrapMode m_WrapMode;
        // As in Unity, setting it sets every state's wrap mode too.
        public WrapMode wrapMode { get { return m_WrapMode; } set { m_WrapMode = value; foreach (AnimationState s in m_states.Values) s.wrapMode = value; } }
        public AnimationClip[] m_Animations = new AnimationClip[0];
        readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
        readonly Queue<string> m_queued = new Queue<string>();

        // The names of the clips played, in order: what a test or the log reads back.
        public readonly List<string> played = new List<string>();

        // Unity makes a state per clip; a clip the view does not list is a blank one-second placeholder.
        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (m_states.TryGetValue(name, out s)) return s;
                AnimationClip c = null;
                foreach (AnimationClip x in m_Animations) if (x != null && x.name == name) c = x;
                if (c == null && clip != null && clip.name == name) c = clip;
                // Unity's indexer gives null for a name with no state; here a blank placeholder
                // state is made instead.
                if (c == null) c = new AnimationClip { name = name };
                return m_states[name] = new AnimationState { clip = c, name = name, wrapMode = c.wrapMode != WrapMode.Default ? c.wrapMode : wrapMode };
            }
        }

        // Enumerates the states of the component's clips, as Unity does.
        public System.Collections.IEnumerator GetEnumerator()
        {
            List<AnimationState> states = new List<AnimationState>();
            foreach (AnimationClip c in m_Animations) if (c != null) states.Add(this[c.name]);
            if (clip != null && !states.Exists(s => s.clip == clip)) states.Add(this[clip.name]);
            return states.GetEnumerator();
        }

        public void AddClip(AnimationClip c, string newName) { m_states[newName] = new AnimationState { clip = c, name = newName, wrapMode = c.wrapMode }; }
        public AnimationClip GetClip(string name) { return this[name].clip; }

        public bool isPlaying { get { foreach (AnimationState s in m_states.Values) if (s.enabled) return true; return false; } }
        public bool IsPlaying(string name) { AnimationState s; return m_states.TryGetValue(name, out s) && s.enabled; }

        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
        public bool Play(string animation, PlayMode mode)
        {
            AnimationState target = this[animation];
            // Unity's StopSameLayer stops only states on the target's layer; with no layers here,
            // every other state stops.
            foreach (AnimationState s in m_states.Values) if (s != target) { s.enabled = false; s.weight = 0f; }
            target.enabled = true;
            target.weight = 1f;
            if (target.time >= target.length || target.time < 0f) target.time = 0f;
            played.Add(animation);
            return true;
        }
        /// <summary>
        /// Unity blends the weights over a fade time; here the clip simply plays at once.
        /// </summary>
        public void CrossFade(string animation) { Play(animation); }
        public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers); }
        public AnimationState PlayQueued(string animation, QueueMode queue)
        {
            if (queue == QueueMode.PlayNow || !isPlaying) Play(animation); else m_queued.Enqueue(animation);
            // Unity returns a queued clone state; here the clip's own state comes back.
            return this[animation];
        }
        public void Stop() { foreach (AnimationState s in m_states.Values) { s.enabled = false; s.time = 0f; } m_queued.Clear(); }
        /// <summary>
        /// Unity applies the current state to the object; here nothing is applied.
        /// </summary>
        public void Sample() { }

        void Awake() { if (playAutomatically && clip != null && enabled) Play(clip.name); }

        void Update()
        {
            foreach (AnimationState s in new List<AnimationState>(m_states.Values))
            {
                if (!s.enabled || s.speed == 0f) continue;
                float before = s.time;
                s.time += Time.deltaTime * s.speed;
                foreach (AnimationEvent e in s.clip.m_Events)
                    if (e.time > before && e.time <= s.time || before == 0f && e.time == 0f)
                        gameObject.SendMessage(e.functionName, (object)e.stringParameter ?? e, SendMessageOptions.DontRequireReceiver);
                if (s.time < s.length) continue;
                // Unity's PingPong plays back and forth; here it wraps forward as Loop does.
                if (s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong) s.time -= s.length;
                else if (s.wrapMode != WrapMode.ClampForever) { s.enabled = false; s.time = 0f; if (m_queued.Count > 0) Play(m_queued.Dequeue()); }
            }
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_params = new Dictionary<string, object>();
        string m_state;
        float m_time;
        public float speed = 1f;
        public RuntimeAnimatorController runtimeAnimatorController;

        // The states and triggers asked for, in order.
        public readonly List<string> played = new List<string>();

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer, float normalizedTime) { m_state = stateName; m_time = float.IsInfinity(normalizedTime) ? 0f : normalizedTime; played.Add(stateName); }
        public void Play(int stateNameHash) { Play(stateNameHash, -1, 0f); }
        public void Play(int stateNameHash, int layer, float normalizedTime = 0f) { Play(stateNameHash == 0 ? "Default" : "#" + stateNameHash, layer, normalizedTime); }
        /// <summary>
        /// No controller graph stands behind the stub, so a trigger is only recorded and no
        /// transition follows.
        /// </summary>
        public void SetTrigger(string name) { m_params[name] = true; played.Add(name); }

        void Update() { if (m_state != null) m_time += Time.deltaTime * speed; }
    }

    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    // A curve of keys joined by cubic Hermite segments, clamped outside its keys.
    public class AnimationCurve
    {
        List<Keyframe> m_keys;

        public AnimationCurve(params Keyframe[] keys) { m_keys = new List<Keyframe>(keys); m_keys.Sort((a, b) => a.time.CompareTo(b.time)); }
        public int length { get { return m_keys.Count; } }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float t = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, t), new Keyframe(timeEnd, valueEnd, t, 0f));
        }

        public float Evaluate(float time)
        {
            if (m_keys.Count == 0) return 0f;
            if (time <= m_keys[0].time) return m_keys[0].value;
            Keyframe last = m_keys[m_keys.Count - 1];
            if (time >= last.time) return last.value;
            int i = 1;
            while (m_keys[i].time < time) i++;
            Keyframe a = m_keys[i - 1], b = m_keys[i];
            float dt = b.time - a.time, t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
            return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * dt * a.outTangent
                 + (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * dt * b.inTangent;
        }
    }
}
