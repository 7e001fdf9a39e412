// Stand-ins for the engine's drawing and sound components: Camera (a plain perspective model), Canvas, Animator, AudioSource, renderers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;

        // The first enabled camera tagged MainCamera, else the first camera.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (GameObject go in Engine.SceneObjects())
                {
                    if (!go.activeInHierarchy) continue;
                    foreach (Component c in go.components)
                    {
                        Camera cam = c as Camera;
                        if (cam == null || !cam.enabled) continue;
                        if (go.tag == "MainCamera") return cam;
                        if (first == null) first = cam;
                    }
                }
                // Falling back to an untagged camera differs from Unity, where Camera.main is null
                // when no enabled camera is tagged MainCamera.
                return first;
            }
        }

        private float Aspect { get { return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height; } }

        private float TanHalf { get { return (float)Math.Tan(fieldOfView * Math.PI / 360.0); } }

        // World point to viewport (0..1, z = distance along the view).
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Rotate(Quaternion.Inverse(transform.rotation), position - transform.position);
            float z = local.z == 0f ? 1e-6f : local.z;
            float nx = local.x / (z * TanHalf * Aspect);
            float ny = local.y / (z * TanHalf);
            return new Vector3((nx + 1f) / 2f, (ny + 1f) / 2f, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float nx = position.x * 2f - 1f, ny = position.y * 2f - 1f, z = position.z;
            Vector3 local = new Vector3(nx * z * TanHalf * Aspect, ny * z * TanHalf, z);
            return transform.position + Quaternion.Rotate(transform.rotation, local);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }

        public bool overrideSorting { get; set; }

        public Camera worldCamera { get; set; }
    }

    public class Animator : Behaviour
    {
        internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        internal readonly HashSet<string> triggers = new HashSet<string>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public void SetTrigger(string name)
        {
            // A trigger stays in the set once added. Unity clears a trigger when a transition uses
            // it or ResetTrigger is called.
            triggers.Add(name);
        }
    }

    // Plays nothing: it keeps what it was asked to play.
    public class AudioSource : Behaviour
    {
        private bool playing;

        public AudioClip clip { get; set; }

        public bool loop { get; set; }

        public bool isPlaying { get { return playing; } }

        public void Play()
        {
            // isPlaying stays true until Stop, even without a clip or looping. Unity's turns false
            // when a non-looping clip ends.
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }

        /// <summary>
        /// The clip is ignored and isPlaying is left unchanged. Unity plays the clip once over
        /// whatever the source is playing.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public class Renderer : Component
    {
        private Material materialValue;

        // As in the engine, reading the material gives one (never null).
        public Material material
        {
            get
            {
                if (materialValue == null) materialValue = new Material();
                return materialValue;
            }
            set { materialValue = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            if (cam == null) return new Vector2(worldPoint.x, worldPoint.y);
            Vector3 p = cam.WorldToScreenPoint(worldPoint);
            return new Vector2(p.x, p.y);
        }
    }
}
