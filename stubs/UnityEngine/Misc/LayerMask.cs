// Stand-in for UnityEngine.LayerMask (Unity engine). The layer table is Unity's built-in layers
// plus the project's own layers that the code names ("Effect", "Perspective", "Effect_Bloom"; the
// numbers are not from the project, only their being distinct matters). Unknown names give -1.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly string[] layers = new string[32];
        static LayerMask()
        {
            layers[0] = "Default";
            layers[1] = "TransparentFX";
            layers[2] = "Ignore Raycast";
            layers[4] = "Water";
            layers[5] = "UI";
            layers[8] = "Effect";
            layers[9] = "Perspective";
            layers[10] = "Effect_Bloom";
        }

        int m_Mask;
        public int value { get { return m_Mask; } set { m_Mask = value; } }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }

        public static int NameToLayer(string layerName)
        {
            for (int i = 0; i < layers.Length; i++) if (layers[i] != null && layers[i] == layerName) return i;
            return -1;
        }
        public override string ToString() { return m_Mask.ToString(); }
    }
}
