// Stand-in for Unity (UnityEngine.Events.UnityEvent): listeners added in code and persistent calls set in a view.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
        // A call stored with the view: a component, a method name and an optional fixed argument.
        internal readonly List<KeyValuePair<Component, KeyValuePair<string, object>>> persistent = new List<KeyValuePair<Component, KeyValuePair<string, object>>>();

        internal void AddPersistent(Component target, string method, object arg)
        {
            persistent.Add(new KeyValuePair<Component, KeyValuePair<string, object>>(target, new KeyValuePair<string, object>(method, arg)));
        }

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
        public void Invoke()
        {
            InvokePersistent(null);
            foreach (UnityAction a in m_calls.ToArray()) a();
        }
    }
}
