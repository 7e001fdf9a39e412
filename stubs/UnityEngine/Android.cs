// Stand-in for the engine's Android bridge: no Java runs here, so every call answers nothing (default), unless a test plays the device's part through EngineHost.AndroidAnswer.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal readonly string className;

        internal AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
        }

        public void CallStatic(string methodName, params object[] args)
        {
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            // What the device answers, when a host or test plays the device's part (EngineHost.AndroidAnswer).
            Func<string, string, object[], object> device = EngineHost.AndroidAnswer;
            object answer = device == null ? null : device(className, methodName, args);
            return answer is T ? (T)answer : default(T);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
