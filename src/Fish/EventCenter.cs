using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// The game's event bus. Listeners are called in the order they were added; a listener added
    /// twice is called once. ListenCS listeners also get the event name (the Lua bridge uses them).
    /// Post queues an event that Dispatch delivers on the main loop.
    /// </summary>
    public static class EventCenter
    {
        static readonly Dictionary<string, List<Action<object[]>>> listeners = new Dictionary<string, List<Action<object[]>>>();
        static readonly Dictionary<string, List<Action<string, object[]>>> csListeners = new Dictionary<string, List<Action<string, object[]>>>();
        static readonly Queue<string> posted = new Queue<string>();

        public static void Listen(string name, Action<object[]> callback)
        {
            Add(listeners, name, callback);
        }

        public static void Ignore(string name, Action<object[]> callback)
        {
            if (listeners.TryGetValue(name, out var list))
                list.Remove(callback);
        }

        public static void ListenCS(string name, Action<string, object[]> callback)
        {
            Add(csListeners, name, callback);
        }

        public static void IgnoreCS(string name, Action<string, object[]> callback)
        {
            if (csListeners.TryGetValue(name, out var list))
                list.Remove(callback);
        }

        internal static void Add<T>(Dictionary<string, List<T>> map, string name, T callback)
        {
            if (!map.TryGetValue(name, out var list))
                map[name] = list = new List<T>();
            if (!list.Contains(callback))
                list.Add(callback);
        }

        public static void Trigger(string name, params object[] args)
        {
            Call(listeners, name, callback => callback(args));
            Call(csListeners, name, callback => callback(name, args));
        }

        /// <summary>Calls each listener of name; one that throws is logged and the others still run.</summary>
        internal static void Call<T>(Dictionary<string, List<T>> map, string name, Action<T> call)
        {
            if (!map.TryGetValue(name, out var list))
                return;
            foreach (var callback in list.ToArray())
            {
                try
                {
                    call(callback);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        public static void Post(string name)
        {
            lock (posted)
                posted.Enqueue(name);
        }

        /// <summary>
        /// Delivers the posted events; Global calls it once a frame.
        /// </summary>
        public static void Dispatch()
        {
            while (true)
            {
                string name;
                lock (posted)
                {
                    if (posted.Count == 0)
                        return;
                    name = posted.Dequeue();
                }
                Trigger(name);
            }
        }
    }
}
