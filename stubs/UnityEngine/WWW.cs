// Stand-in for UnityEngine.WWW: it makes no network call; each request is finished at once with an error saying so.
namespace UnityEngine
{
    public class WWW
    {
        private readonly string urlValue;

        public WWW(string url)
        {
            urlValue = url;
        }

        internal string url { get { return urlValue; } }

        internal bool isDone { get { return true; } }

        public string error { get { return "Cannot reach " + urlValue + ": the engine stand-in makes no network call"; } }

        // As in the engine after a failed download: a blank texture, never null.
        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(8, 8);
                t.name = urlValue;
                return t;
            }
        }
    }
}
