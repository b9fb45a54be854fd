// Stand-in for MotionFramework (an outside library): DeveloperConsole, the debug console. It only
// finds the assembly it is given; there is no renderer, so Draw draws nothing.
using System;
using System.Reflection;

namespace MotionFramework.Console
{
    public static class DeveloperConsole
    {
        /// <summary>The assembly found by Initialize, or null.</summary>
        internal static Assembly DebugAssembly { get; private set; }

        /// <summary>Finds the loaded assembly of that name (else loads it); logs an error if there is none.</summary>
        public static void Initialize(string assemblyName)
        {
            DebugAssembly = null;
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.GetName().Name == assemblyName)
                {
                    DebugAssembly = assembly;
                    return;
                }
            }
            try
            {
                DebugAssembly = Assembly.Load(assemblyName);
            }
            catch (Exception)
            {
                UnityEngine.Debug.LogError($"DeveloperConsole: not found assembly : {assemblyName}");
            }
        }

        /// <summary>Draws nothing (no renderer).</summary>
        public static void Draw()
        {
        }
    }
}
