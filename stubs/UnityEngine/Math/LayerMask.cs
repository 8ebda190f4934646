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
