// Part of the Unity engine stand-in: UnityEngine.LayerMask, layer names and layer bit masks.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A bit mask of the 32 layers, convertible to and from int. The layer names are Unity's
    /// built-in ones ("Default" 0, "TransparentFX" 1, "Ignore Raycast" 2, "Water" 4, "UI" 5);
    /// a project's own layers are registered with SetLayerName.
    /// </summary>
    [Serializable]
    public struct LayerMask
    {
        private const int LayerCount = 32;

        private static readonly object sync = new object();
        private static readonly string[] names = CreateBuiltInNames();

        private int m_Mask;

        /// <summary>The mask as an int, one bit per layer.</summary>
        public int value
        {
            get { return m_Mask; }
            set { m_Mask = value; }
        }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask;
            mask.m_Mask = intVal;
            return mask;
        }

        /// <summary>The name of the layer (0 to 31); an empty string when it has none or is out of range.</summary>
        public static string LayerToName(int layer)
        {
            if (layer < 0 || layer >= LayerCount) return "";
            lock (sync) return names[layer] ?? "";
        }

        /// <summary>The index of the layer with this name, or -1 when there is none.</summary>
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            lock (sync)
            {
                for (int i = 0; i < LayerCount; i++)
                    if (names[i] == layerName) return i;
            }
            return -1;
        }

        /// <summary>The mask with the bits of the named layers set; unknown names are ignored.</summary>
        public static int GetMask(params string[] layerNames)
        {
            if (layerNames == null) throw new ArgumentNullException("layerNames");
            int mask = 0;
            foreach (string name in layerNames)
            {
                int layer = NameToLayer(name);
                if (layer != -1) mask |= 1 << layer;
            }
            return mask;
        }

        /// <summary>
        /// Stand-in only (Unity takes layer names from the project settings): names layer 0 to 31;
        /// a null or empty name removes the layer's name.
        /// </summary>
        public static void SetLayerName(int layer, string layerName)
        {
            if (layer < 0 || layer >= LayerCount)
                throw new ArgumentOutOfRangeException("layer", layer, "A layer is from 0 to 31.");
            lock (sync) names[layer] = string.IsNullOrEmpty(layerName) ? null : layerName;
        }

        private static string[] CreateBuiltInNames()
        {
            string[] names = new string[LayerCount];
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
            return names;
        }
    }
}
