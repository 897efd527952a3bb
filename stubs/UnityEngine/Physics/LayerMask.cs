// Stand-in for the Unity engine: layer names and masks. The engine's built-in layers keep
// their numbers; any other name gets the next free user layer (8 to 31) the first time it
// is asked for, and keeps it.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class LayerMask
    {
        private static readonly Dictionary<string, int> _layers = new Dictionary<string, int>
        {
            { "Default", 0 },
            { "TransparentFX", 1 },
            { "Ignore Raycast", 2 },
            { "Water", 4 },
            { "UI", 5 },
        };

        private static int _nextUserLayer = 8;

        public static int NameToLayer(string layerName)
        {
            int layer;
            if (_layers.TryGetValue(layerName, out layer))
            {
                return layer;
            }
            if (_nextUserLayer > 31)
            {
                return -1;
            }
            layer = _nextUserLayer++;
            _layers.Add(layerName, layer);
            return layer;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string layerName in layerNames)
            {
                int layer = NameToLayer(layerName);
                if (layer >= 0)
                {
                    mask |= 1 << layer;
                }
            }
            return mask;
        }
    }
}
