// Stand-in for UnityEngine.UI's layout parts (CanvasScaler, layout groups, ScrollRect): nothing is laid out.
namespace UnityEngine.UI
{
    public class CanvasScaler : MonoBehaviour
    {
        // The game's design size.
        public Vector2 referenceResolution { get; set; } = new Vector2(640f, 1136f);

        public float matchWidthOrHeight { get; set; }
    }

    public class LayoutGroup : MonoBehaviour
    {
    }

    public class GridLayoutGroup : LayoutGroup
    {
    }

    public class VerticalLayoutGroup : LayoutGroup
    {
    }

    public class ScrollRect : MonoBehaviour
    {
    }
}
