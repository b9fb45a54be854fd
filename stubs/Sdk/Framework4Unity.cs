// Stand-in for the sign-in/payment SDK's entry object (Framework4Unity, an outside SDK): not the
// real SDK. It holds the SDK interface the game calls.
using UnityEngine;

namespace Fish
{
    public class Framework4Unity
    {
        static Framework4Unity instance;

        public static Framework4Unity Instance
        {
            get { return instance ?? (instance = new Framework4Unity()); }
        }

        public SDKInterface sdkInterface { get; } = new SDKInterface();
    }
}
