// Stand-in for the sign-in/payment SDK's entry object (Framework4Unity, an outside SDK): not the
// real SDK. It holds the SDK interface the game calls, made for the platform the game runs on:
// on Windows the game's own WindowsInterface (Assembly-CSharp, found by name), which reaches the
// native PC sign-in library; elsewhere the plain SDKInterface.
using System;
using UnityEngine;

namespace Fish
{
    public class Framework4Unity
    {
        static Framework4Unity instance;

        SDKInterface iface;
        RuntimePlatform madeFor;

        public static Framework4Unity Instance
        {
            get { return instance ?? (instance = new Framework4Unity()); }
        }

        public SDKInterface sdkInterface
        {
            get
            {
                if (iface == null || madeFor != Application.platform)
                {
                    madeFor = Application.platform;
                    iface = madeFor == RuntimePlatform.WindowsPlayer ? MakeWindowsInterface() : new SDKInterface();
                }
                return iface;
            }
        }

        static SDKInterface MakeWindowsInterface()
        {
            Type type = Type.GetType("Fish.WindowsInterface, Assembly-CSharp", true);
            return (SDKInterface)Activator.CreateInstance(type);
        }
    }
}
