/*
 * Caches the main camera on Start and, each frame, reads the MoveX and MoveY axes through
 * GameInputManager.
 */
using UnityEngine;


namespace AlbeVex
{
    public class InputControl : MonoBehaviour
    {
        private Camera m_cam;

        private void Start()
        {
            m_cam = Camera.main;
        }

        private void Update()
        {
            var x = GameInput.GameInputManager.GetAxis("MoveX");
            var y = GameInput.GameInputManager.GetAxis("MoveY");
        }
    }
}
