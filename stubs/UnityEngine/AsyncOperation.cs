// Stand-in for UnityEngine.AsyncOperation: a scene load that SceneManager moves on over the frames.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        internal float progressValue;
        internal bool done;

        internal AsyncOperation()
        {
            allowSceneActivation = true;
        }

        public bool allowSceneActivation { get; set; }

        public bool isDone { get { return done; } }

        public float progress { get { return progressValue; } }
    }
}
