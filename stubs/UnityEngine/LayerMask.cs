// Stand-in for the engine's LayerMask: each layer name gets one fixed number.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class LayerMask
    {
        static List<string> names = new List<string>();

        public static int NameToLayer(string layerName)
        {
            if (!names.Contains(layerName)) names.Add(layerName);
            return 8 + names.IndexOf(layerName);
        }
    }
}
