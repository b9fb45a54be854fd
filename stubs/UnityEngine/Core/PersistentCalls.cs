// Part of the Unity engine stand-in, not Unity API: the listeners a view wires in its file (what
// Unity keeps as persistent calls of a UnityEvent, set in the inspector). The view loader puts
// this component on the node whose event is wired; on Awake of each live copy it adds a listener
// to that copy's event, which calls the named method on the target object's script.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal sealed class PersistentCalls : MonoBehaviour
    {
        public List<Object> targets = new List<Object>();
        public List<string> events = new List<string>();
        public List<string> methods = new List<string>();
        public List<string> args = new List<string>();

        void Awake()
        {
            for (int i = 0; i < events.Count; i++) Wire(events[i], (GameObject)targets[i], methods[i], args[i]);
        }

        void Wire(string eventName, GameObject target, string method, string arg)
        {
            foreach (var c in gameObject.GetComponents<Component>())
            {
                var t = c.GetType();
                object ev = t.GetProperty(eventName, BindingFlags.Public | BindingFlags.Instance)?.GetValue(c)
                    ?? t.GetField(eventName, BindingFlags.Public | BindingFlags.Instance)?.GetValue(c);
                if (!(ev is UnityEventBase)) continue;
                var add = ev.GetType().GetMethod("AddListener");
                var actionType = add.GetParameters()[0].ParameterType;
                Action<object> call = value => Call(target, method, arg, value);
                Delegate d = actionType.IsGenericType
                    ? (Delegate)typeof(PersistentCalls).GetMethod(nameof(One), BindingFlags.NonPublic | BindingFlags.Static)
                        .MakeGenericMethod(actionType.GetGenericArguments()[0]).Invoke(null, new object[] { call })
                    : new UnityAction(() => call(null));
                add.Invoke(ev, new object[] { d });
                return;
            }
            Debug.LogError("View: no event " + eventName + " on " + name);
        }

        static UnityAction<T> One<T>(Action<object> call) { return v => call(v); }

        static void Call(GameObject target, string method, string arg, object value)
        {
            if (target == null) return;
            foreach (var c in target.GetComponents<MonoBehaviour>())
            {
                foreach (var m in c.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                {
                    if (m.Name != method) continue;
                    var ps = m.GetParameters();
                    if (ps.Length > 1) continue;
                    object[] a = ps.Length == 0 ? null
                        : new[] { arg != null ? Convert.ChangeType(arg, ps[0].ParameterType) : value };
                    try
                    {
                        m.Invoke(c, a);
                    }
                    catch (TargetInvocationException e)
                    {
                        Debug.LogException(e.InnerException ?? e);
                    }
                    return;
                }
            }
            Debug.LogError("View: no method " + method + " on " + target.name);
        }
    }
}
