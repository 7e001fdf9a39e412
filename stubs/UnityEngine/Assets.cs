// Stand-ins for the engine's assets (Texture, Texture2D, Sprite, Material, AudioClip, TextAsset): art is blank, text is real.
using System;

namespace UnityEngine
{
    public class Texture : Object
    {
        /// <summary>
        /// A texture is 1 by 1 unless it was made with a size, while a Unity texture reports its
        /// image's real size.
        /// </summary>
        internal int widthValue = 1;
        internal int heightValue = 1;

        public int width { get { return widthValue; } }

        public int height { get { return heightValue; } }
    }

    public class Texture2D : Texture
    {
        internal Texture2D()
        {
        }

        internal Texture2D(int width, int height)
        {
            widthValue = width;
            heightValue = height;
        }
    }

    public sealed class Sprite : Object
    {
        internal Texture2D textureValue;
        internal Rect rectValue;
        internal Vector2 pivotValue;

        internal Sprite()
        {
        }

        internal Rect rect { get { return rectValue; } }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite s = new Sprite();
            s.textureValue = texture;
            s.rectValue = rect;
            s.pivotValue = pivot;
            s.name = texture == null ? "" : texture.name;
            return s;
        }
    }

    public class Material : Object
    {
        public int renderQueue { get; set; }

        internal Material()
        {
            renderQueue = 2000;
        }
    }

    public sealed class AudioClip : Object
    {
        /// <summary>
        /// It holds no sound data, while Unity's AudioClip carries samples, length and channels.
        /// </summary>
        internal AudioClip()
        {
        }
    }

    public class TextAsset : Object
    {
        internal string textValue = "";

        internal TextAsset()
        {
        }

        internal TextAsset(string text)
        {
            textValue = text;
        }

        public string text { get { return textValue; } }
    }

    internal static class Assets
    {
        // A blank asset of the type (never null for the art types), named as asked.
        internal static Object Blank(Type type, string name)
        {
            Object o;
            if (type == typeof(Sprite) || type == typeof(Object)) o = Sprite.Create(new Texture2D(), new Rect(0f, 0f, 1f, 1f), new Vector2(0.5f, 0.5f));
            else if (type == typeof(Texture2D) || type == typeof(Texture)) o = new Texture2D();
            else if (type == typeof(Material)) o = new Material();
            else if (type == typeof(AudioClip)) o = new AudioClip();
            else if (type == typeof(TextAsset)) o = new TextAsset();
            else return null;
            o.name = name;
            return o;
        }
    }
}
