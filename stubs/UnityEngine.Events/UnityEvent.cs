// Stand-in for Unity (UnityEngine.Events.UnityEvent): listeners added in code and persistent calls set in a view.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        // A call stored with the view: a component, a method name and an optional fixed argument.
        internal readonly List<KeyValuePair<Component, KeyValuePair<string, object>>> persistent = new List<KeyValuePair<Component, KeyValuePair<string, object>>>();

        internal void AddPersistent(Component target, string method, object arg)
        {
            persistent.Add(new KeyValuePair<Component, KeyValuePair<string, object>>(target, new KeyValuePair<string, object>(method, arg)));
        }

        public int GetPersistentEventCount() { return persistent.Count; }
        public string GetPersistentMethodName(int index) { return persistent[index].Value.Key; }
        public Object GetPersistentTarget(int index) { return persistent[index].Key; }

        protected void InvokePersistent(object dynamicArg)
        {
            foreach (var p in persistent.ToArray())
                if (p.Key) Messages.Call(p.Key, p.Value.Key, p.Value.Value ?? dynamicArg);
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> m_calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { m_calls.Add(call); }
        public void RemoveListener(UnityAction call) { m_calls.Remove(call); }
        public void RemoveAllListeners() { m_calls.Clear(); }
        public void Invoke()
        {
            InvokePersistent(null);
            foreach (UnityAction a in m_calls.ToArray()) a();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> m_calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { m_calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { m_calls.Remove(call); }
        public void RemoveAllListeners() { m_calls.Clear(); }
        public void Invoke(T0 arg0)
        {
            InvokePersistent(arg0);
            foreach (UnityAction<T0> a in m_calls.ToArray()) a(arg0);
        }
    }
}
