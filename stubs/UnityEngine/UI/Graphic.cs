// Stand-in for UnityEngine.UI.Graphic, Image and Text: what the game sets on them (nothing is drawn).
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public RectTransform rectTransform { get { return transform as RectTransform; } }

        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);

        public bool raycastTarget { get; set; } = true;
    }

    public class Image : Graphic
    {
        Sprite m_OverrideSprite;

        public Sprite sprite { get; set; }

        // Reads back the sprite shown: the override when there is one, else sprite.
        public Sprite overrideSprite
        {
            get { return m_OverrideSprite != null ? m_OverrideSprite : sprite; }
            set { m_OverrideSprite = value; }
        }

        // Sizes the rect to the shown sprite's pixel size.
        public void SetNativeSize()
        {
            Sprite shown = overrideSprite;
            RectTransform rt = rectTransform;
            if (shown == null || rt == null)
                return;
            rt.size = new Vector2(shown.rect.width, shown.rect.height);
        }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }
}
