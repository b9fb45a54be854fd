using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// The back key (Escape): a stack of handlers, the newest on top. A hidden object made on the
    /// first AddBackKey polls Input.GetKeyDown(KeyCode.Escape) each frame and calls the top handler.
    /// Handlers of destroyed windows are dropped.
    /// </summary>
    public static class BackKey
    {
        static readonly List<Action> handlers = new List<Action>();
        static Poller poller;

        public static void AddBackKey(Action handler)
        {
            if (handler == null) return;
            if (poller == null)
            {
                var go = new GameObject("[BackKey]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                poller = go.AddComponent<Poller>();
            }
            handlers.Remove(handler);
            handlers.Add(handler);
        }

        public static void DelBackKey(Action handler)
        {
            handlers.Remove(handler);
        }

        static void OnBack()
        {
            handlers.RemoveAll(h => h.Target is UnityEngine.Object o && o == null);
            if (handlers.Count > 0) handlers[handlers.Count - 1]();
        }

        sealed class Poller : MonoBehaviour
        {
            void Update()
            {
                if (Input.GetKeyDown(KeyCode.Escape)) OnBack();
            }
        }
    }
}
