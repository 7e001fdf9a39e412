// Stand-in for UnityEngine.LayerMask: layer names to a bit mask.
namespace UnityEngine
{
    public struct LayerMask
    {
        // The engine's built-in layers. The game's own layers live in project settings, which
        // are not in the tree, so their names are unknown here and count for nothing, as the
        // engine does with a name it does not know.
        static readonly string[] s_BuiltinLayers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string name in layerNames)
            {
                int layer = System.Array.IndexOf(s_BuiltinLayers, name);
                if (name != null && layer >= 0)
                    mask |= 1 << layer;
            }
            return mask;
        }
    }
}
