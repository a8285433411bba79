// Stand-in for UnityEngine.LayerMask: a bit mask of layers (value), and NameToLayer over the
// project's layer table: Unity's built-in layers and the game's own (Entity, DontBlur, Mask,
// CampSlots, CampBG); -1 for a name that is not a layer.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        private static readonly Dictionary<string, int> s_layers = new Dictionary<string, int>
        {
            { "Default", 0 },
            { "TransparentFX", 1 },
            { "Ignore Raycast", 2 },
            { "Water", 4 },
            { "UI", 5 },
            { "Entity", 8 },
            { "DontBlur", 9 },
            { "Mask", 10 },
            { "CampSlots", 11 },
            { "CampBG", 12 },
        };

        [SerializeField] private int m_Mask;

        public int value
        {
            get { return m_Mask; }
            set { m_Mask = value; }
        }

        public static int NameToLayer(string layerName)
        {
            int layer;
            if (layerName != null && s_layers.TryGetValue(layerName, out layer))
            {
                return layer;
            }
            return -1;
        }
    }
}
