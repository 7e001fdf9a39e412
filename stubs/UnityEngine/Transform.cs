// Stand-in for UnityEngine.Transform and RectTransform: the scene tree, sibling order and local/world placement.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPos;
        internal Quaternion localRot = Quaternion.Identity;
        internal Vector3 localScl = new Vector3(1f, 1f, 1f);

        internal Transform()
        {
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        internal Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentTransform != null) t = t.parentTransform;
                return t;
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentTransform)) return;
            for (Transform t = p; t != null; t = t.parentTransform)
                if (ReferenceEquals(t, this)) return;
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 wp = position;
            Quaternion wr = rotation;
            Vector3 ws = lossyScale;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                Vector3 ps = p == null ? new Vector3(1f, 1f, 1f) : p.lossyScale;
                localScl = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            bool nowActive = gameObject.activeInHierarchy;
            if (wasActive != nowActive) Lifecycle.ActivationChanged(gameObject, nowActive);
        }

        // Find by child name or by "a/b" path. A name no object has gives a blank placeholder child.
        public Transform Find(string n)
        {
            Transform t = FindExisting(n);
            if (t != null) return t;
            // Unity returns null for a name no child has. This stub instead makes and returns a
            // placeholder, so code that checks the result for null never takes that branch here.
            return Placeholders.ChildPath(this, n);
        }

        internal Transform FindExisting(string n)
        {
            Transform cur = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                cur = cur.FindChild(part);
                if (cur == null) return null;
            }
            return cur;
        }

        internal Transform FindChild(string n)
        {
            foreach (Transform c in children)
                if (c.gameObject.name == n && !c.gameObject.pendingDestroy) return c;
            return null;
        }

        public Vector3 localPosition
        {
            get { return localPos; }
            set { localPos = value; }
        }

        public Quaternion localRotation
        {
            get { return localRot; }
            set { localRot = value; }
        }

        public Vector3 localScale
        {
            get { return localScl; }
            set { localScl = value; }
        }

        internal Vector3 lossyScale
        {
            get
            {
                Vector3 s = localScl;
                for (Transform t = parentTransform; t != null; t = t.parentTransform)
                    s = new Vector3(s.x * t.localScl.x, s.y * t.localScl.y, s.z * t.localScl.z);
                return s;
            }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
            set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRot : Quaternion.Multiply(parentTransform.rotation, localRot); }
            set { localRot = parentTransform == null ? value : Quaternion.Multiply(Quaternion.Inverse(parentTransform.rotation), value); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRot.eulerAngles; }
            set { localRot = Quaternion.Euler(value); }
        }

        public Vector3 forward { get { return Quaternion.Rotate(rotation, new Vector3(0f, 0f, 1f)); } }

        public Vector3 up { get { return Quaternion.Rotate(rotation, new Vector3(0f, 1f, 0f)); } }

        public Vector3 right { get { return Quaternion.Rotate(rotation, new Vector3(1f, 0f, 0f)); } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localPos + Quaternion.Rotate(localRot, new Vector3(p.x * localScl.x, p.y * localScl.y, p.z * localScl.z));
            return parentTransform == null ? v : parentTransform.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
            v = Quaternion.Rotate(Quaternion.Inverse(localRot), v - localPos);
            return new Vector3(Div(v.x, localScl.x), Div(v.y, localScl.y), Div(v.z, localScl.z));
        }

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) localRot = Quaternion.Multiply(localRot, q);
            else rotation = Quaternion.Multiply(q, rotation);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = AngleAxis(angle, axis);
            position = point + Quaternion.Rotate(q, position - point);
            rotation = Quaternion.Multiply(q, rotation);
        }

        public void Translate(Vector3 translation)
        {
            position = position + Quaternion.Rotate(rotation, translation);
        }

        internal static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            double len = Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            if (len < 1e-9) return Quaternion.Identity;
            double half = angle * Math.PI / 360.0;
            double s = Math.Sin(half) / len;
            return new Quaternion((float)(axis.x * s), (float)(axis.y * s), (float)(axis.z * s), (float)Math.Cos(half));
        }

        private static float Div(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }
    }

    // Every object's transform is one of these, so GetComponent<RectTransform>() always answers.
    public class RectTransform : Transform
    {
        internal Vector2 size = new Vector2(100f, 100f);

        internal RectTransform()
        {
        }

        public Rect rect
        {
            // The rect is always centred on the pivot and takes its size from a field that starts
            // at 100 by 100. Unity instead derives the rect from anchors, sizeDelta and pivot.
            get { return new Rect(-size.x / 2f, -size.y / 2f, size.x, size.y); }
        }

        public Vector2 anchoredPosition
        {
            // This is just the x and y of the local position, as if the anchors sat on the
            // parent's pivot. In Unity, anchoredPosition is measured from the anchors' reference
            // point, so it matches localPosition only in that case.
            get { return new Vector2(localPos.x, localPos.y); }
            set { localPos = new Vector3(value.x, value.y, localPos.z); }
        }

        public Vector3 anchoredPosition3D
        {
            get { return localPos; }
            set { localPos = value; }
        }
    }
}
