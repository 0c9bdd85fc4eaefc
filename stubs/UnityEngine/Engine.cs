// Stand-in for Unity's player loop (no Unity counterpart): the one scene, the frame loop the host drives, and the host's input calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> s_roots = new List<GameObject>();
        static readonly List<Behaviour> s_behaviours = new List<Behaviour>();
        internal static readonly List<Collider> colliders = new List<Collider>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> s_destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly List<Action> s_posted = new List<Action>();

        class InvokeEntry { public MonoBehaviour owner; public string method; public float at; public float repeat; }

        // ---- the host's side ----

        // Runs one frame: input, physics triggers, Start/Update, invokes, coroutines, LateUpdate, OnGUI, end of frame.
        public static void Frame()
        {
            Time.Advance();
            Input.BeginFrame();
            // FixedUpdate, and the physics step after it, run exactly once per frame here, whereas
            // Unity runs both on a fixed timestep, so zero, one or several times in a frame.
            foreach (Behaviour b in Snapshot()) if (Live(b)) Messages.Call(b, "FixedUpdate");
            Physics.Step();
            RunPosted();
            foreach (Behaviour b in Snapshot())
            {
                if (!Live(b)) continue;
                EnsureStarted(b);
                if (Live(b)) Messages.Call(b, "Update");
            }
            RunInvokes();
            ResumeCoroutines(false);
            foreach (Behaviour b in Snapshot()) if (Live(b) && b.started) Messages.Call(b, "LateUpdate");
            // OnGUI runs once per frame here; Unity calls it once per GUI event, usually several
            // times a frame.
            foreach (Behaviour b in Snapshot()) if (Live(b) && b.started) Messages.Call(b, "OnGUI");
            ResumeCoroutines(true);
            ProcessDestroys();
        }

        public static void Frames(int n) { for (int i = 0; i < n && !Application.quitRequested; i++) Frame(); }

        // The host's input for the coming frames (screen pixels, origin at the bottom left as in Unity).
        public static void Tap(float x, float y) { Input.QueueTap(new Vector2(x, y)); }
        public static void Swipe(Vector2 from, Vector2 to) { Input.QueueSwipe(from, to); }
        public static void Key(KeyCode key) { Input.QueueKey(key); }
        // A click on the UI button at that object path, delivered next frame as the event system does.
        public static void Click(string path) { Input.QueueClick(path); }

        // Empties the scene and resets time, input and caches: a fresh start for a test.
        public static void Reset()
        {
            foreach (GameObject go in s_roots.ToArray()) if (go) DestroyNow(go);
            s_roots.Clear(); s_behaviours.Clear(); colliders.Clear(); s_coroutines.Clear(); s_invokes.Clear(); s_destroyQueue.Clear();
            Time.Reset();
            Input.Reset();
            Physics.Reset();
            lock (s_posted) s_posted.Clear();
            AndroidJavaObject.ResetHost();
            Random.InitState(0);
            Resources.ClearCache();
            PlayerPrefs.Reload();
            Application.quitRequested = false;
        }

        // Work handed in from outside the player loop (the Android host's messages), run on the next frame before Update.
        internal static void Post(Action action) { lock (s_posted) s_posted.Add(action); }

        static void RunPosted()
        {
            Action[] run;
            lock (s_posted) { run = s_posted.ToArray(); s_posted.Clear(); }
            foreach (Action a in run) a();
        }

        // ---- scene bookkeeping ----

        internal static void AddRoot(GameObject go) { if (!go.isAsset && !s_roots.Contains(go)) s_roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { s_roots.Remove(go); }

        internal static IEnumerable<GameObject> AllSceneObjects()
        {
            Stack<Transform> stack = new Stack<Transform>();
            for (int i = s_roots.Count - 1; i >= 0; i--) stack.Push(s_roots[i].transform);
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                if (t.gameObject.destroyed) continue;
                yield return t.gameObject;
                List<Transform> ch = t.Children();
                for (int i = ch.Count - 1; i >= 0; i--) stack.Push(ch[i]);
            }
        }

        internal static IEnumerable<Object> SceneObjects(Type type, bool includeInactive)
        {
            foreach (GameObject go in new List<GameObject>(AllSceneObjects()))
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                if (type.IsAssignableFrom(typeof(GameObject))) { yield return go; continue; }
                foreach (Component c in go.components.ToArray())
                {
                    if (c.destroyed || !type.IsInstanceOfType(c)) continue;
                    Behaviour b = c as Behaviour;
                    if (!includeInactive && b != null && !b.enabled) continue;
                    yield return c;
                }
            }
        }

        static bool Live(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }
        static Behaviour[] Snapshot() { s_behaviours.RemoveAll(b => b.destroyed); return s_behaviours.ToArray(); }

        static void EnsureStarted(Behaviour b)
        {
            if (b.started) return;
            b.started = true;
            Messages.Call(b, "Start");
        }

        // A component joins its object: Awake and OnEnable run at once when the object is active.
        internal static void ComponentAdded(Component c)
        {
            Register(c);
            if (c.gameObject.activeInHierarchy) Wake(c);
        }

        internal static void Register(Component c)
        {
            Collider col = c as Collider;
            if (col != null) colliders.Add(col);
        }

        static void Wake(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null || b.destroyed) return;
            if (!b.awoken)
            {
                b.awoken = true;
                s_behaviours.Add(b);
                Messages.Call(b, "Awake");
            }
            if (b.enabled && !b.onEnableCalled && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.onEnableCalled = true;
                Messages.Call(b, "OnEnable");
            }
        }

        static void Sleep(Component c, bool destroying)
        {
            Behaviour b = c as Behaviour;
            if (b == null) return;
            if (b.onEnableCalled)
            {
                b.onEnableCalled = false;
                Messages.Call(b, "OnDisable");
            }
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb != null && (destroying || !mb.gameObject.activeInHierarchy))
            {
                StopCoroutines(mb, co => true);
                if (destroying) CancelInvokes(mb, null);
            }
        }

        // Wakes every component of an object tree that has just become active in the hierarchy.
        internal static void WakeTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) Wake(c);
            foreach (Transform child in go.transform.Children().ToArray()) WakeTree(child.gameObject);
        }

        // Puts to sleep an object tree that has just left the hierarchy's active part; children inactive by themselves already slept.
        static void SleepTree(GameObject go, bool destroying)
        {
            foreach (Component c in go.components.ToArray()) Sleep(c, destroying);
            foreach (Transform child in go.transform.Children().ToArray())
                if (child.gameObject.activeSelf || destroying) SleepTree(child.gameObject, destroying);
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now == wasActive) return;
            if (now) WakeTree(go); else SleepTree(go, false);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.gameObject.activeInHierarchy) return;
            if (b.enabled) Wake(b); else Sleep(b, false);
        }

        // ---- destruction ----

        internal static void ScheduleDestroy(Object obj, float t)
        {
            s_destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void ProcessDestroys()
        {
            foreach (var e in s_destroyQueue.ToArray())
                if (e.Value <= Time.time)
                {
                    s_destroyQueue.Remove(e);
                    if (e.Key) DestroyNow(e.Key);
                }
        }

        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null)
            {
                if (go.activeInHierarchy) SleepTree(go, true);
                DestroyTree(go);
                Transform p = go.transform.parent;
                if (p != null) p.Children().Remove(go.transform); else RemoveRoot(go);
                return;
            }
            Component c = obj as Component;
            if (c is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
            if (c != null)
            {
                if (c.gameObject.activeInHierarchy) Sleep(c, true);
                Behaviour b = c as Behaviour;
                if (b != null && b.awoken) Messages.Call(b, "OnDestroy");
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            obj.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.Children().ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b != null && b.awoken) Messages.Call(b, "OnDestroy");
                c.destroyed = true;
            }
            go.destroyed = true;
        }

        // ---- coroutines ----

        internal static void StartCoroutine(Coroutine c)
        {
            s_coroutines.Add(c);
            Step(c);
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in s_coroutines.ToArray())
                if (c.owner == (object)owner && which(c)) { c.done = true; s_coroutines.Remove(c); }
        }

        static void Step(Coroutine c)
        {
            c.waitingOn = null;
            c.resumeAt = 0f;
            c.stepFrame = Time.frameCount;
            while (!c.done)
            {
                System.Collections.IEnumerator top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); moved = false; c.stack.Clear(); }
                if (!moved)
                {
                    if (c.stack.Count > 0) c.stack.Pop();
                    if (c.stack.Count == 0) { c.done = true; s_coroutines.Remove(c); }
                    continue;
                }
                object y = top.Current;
                if (y is WaitForSeconds) { c.resumeAt = Time.time + ((WaitForSeconds)y).m_Seconds; return; }
                if (y is Coroutine || y is CustomYieldInstruction || y is WaitForEndOfFrame) { c.waitingOn = y; return; }
                if (y is System.Collections.IEnumerator) { c.stack.Push((System.Collections.IEnumerator)y); continue; }
                return; // null and anything else: the next frame
            }
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in s_coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; s_coroutines.Remove(c); continue; }
                if ((c.waitingOn is WaitForEndOfFrame) != endOfFrame) continue;
                if (c.stepFrame >= Time.frameCount && !endOfFrame) continue;
                if (c.resumeAt > Time.time) continue;
                Coroutine child = c.waitingOn as Coroutine;
                if (child != null && !child.done) continue;
                CustomYieldInstruction custom = c.waitingOn as CustomYieldInstruction;
                if (custom != null && custom.keepWaiting) continue;
                Step(c);
            }
        }

        // ---- invokes ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            s_invokes.Add(new InvokeEntry { owner = owner, method = method, at = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            s_invokes.RemoveAll(e => e.owner == (object)owner && (method == null || e.method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_invokes.ToArray())
            {
                if (e.owner.destroyed) { s_invokes.Remove(e); continue; }
                if (e.at > Time.time || !e.owner.gameObject.activeInHierarchy || !s_invokes.Contains(e)) continue;
                if (e.repeat < 0f) s_invokes.Remove(e); else e.at += Mathf.Max(e.repeat, Time.deltaTime);
                Messages.Call(e.owner, e.method);
            }
        }
    }
}
