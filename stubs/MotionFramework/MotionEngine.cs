// Stand-in for MotionFramework (an outside library): MotionEngine, the static module host. It
// keeps the log callback, creates modules (calling OnCreate and setting ModuleSingleton<T>.Instance)
// and calls every module's OnUpdate, in creation order, from Update.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MotionFramework
{
    public static class MotionEngine
    {
        static readonly List<IModule> modules = new List<IModule>();
        static readonly List<Action> instanceResets = new List<Action>();
        static MonoBehaviour behaviour;

        /// <summary>
        /// Takes the behaviour that hosts the framework and the log callback. Called again (a fresh
        /// start in the same process), it drops the modules created before and clears their
        /// Instance, with a warning.
        /// </summary>
        public static void Initialize(MonoBehaviour behaviour, Action<ELogLevel, string> logCallback)
        {
            if (behaviour == null)
                throw new ArgumentNullException(nameof(behaviour));
            MotionLog.SetCallback(logCallback);
            if (MotionEngine.behaviour is object || modules.Count > 0)
            {
                MotionLog.Warning("MotionEngine initialized again: the modules created before are dropped.");
                foreach (var reset in instanceResets) reset();
                instanceResets.Clear();
                modules.Clear();
            }
            MotionEngine.behaviour = behaviour;
            MotionLog.Log("MotionEngine initialized.");
        }

        public static T CreateModule<T>() where T : class, IModule, new()
        {
            return CreateModule<T>(null);
        }

        /// <summary>Creates the module, calls OnCreate(createParam) and returns it. A module type can exist once.</summary>
        public static T CreateModule<T>(object createParam) where T : class, IModule, new()
        {
            if (Contains(typeof(T)))
                throw new Exception($"Game module {typeof(T)} already exists.");

            T module = new T();
            if (module is ModuleSingleton<T>)
            {
                ModuleSingleton<T>.Instance = module;
                instanceResets.Add(() => { if (ModuleSingleton<T>.Instance == module) ModuleSingleton<T>.Instance = null; });
            }
            modules.Add(module);
            MotionLog.Log($"Create game module : {typeof(T)}");
            module.OnCreate(createParam);
            return module;
        }

        /// <summary>The module of type T, or null (with an error) when it was not created.</summary>
        public static T GetModule<T>() where T : class, IModule
        {
            foreach (var module in modules)
                if (module.GetType() == typeof(T))
                    return (T)module;
            MotionLog.Error($"Not found game module : {typeof(T)}");
            return null;
        }

        public static bool Contains(Type moduleType)
        {
            foreach (var module in modules)
                if (module.GetType() == moduleType)
                    return true;
            return false;
        }

        /// <summary>Calls each module's OnUpdate in creation order (a module created meanwhile is updated too).</summary>
        public static void Update()
        {
            for (int i = 0; i < modules.Count; i++)
                modules[i].OnUpdate();
        }
    }
}
