// Stand-in for UnityEngine.Touch: one finger on the screen, as Input reports it.
namespace UnityEngine
{
    public struct Touch
    {
        // For the engine stand-in and tests: a touch with the given state.
        internal Touch(int fingerId, Vector2 position, TouchPhase phase)
        {
            this.fingerId = fingerId;
            this.position = position;
            this.phase = phase;
        }

        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }
}
