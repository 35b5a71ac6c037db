// Part of the plain stand-in for the game engine: the Transform hierarchy (local and world pose).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Vector3 lp = Vector3.zero;
        internal Quaternion lr = Quaternion.identity;
        internal Vector3 ls = Vector3.one;
        internal Transform p;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition
        {
            get { return lp; }
            set { lp = value; }
        }

        public Quaternion localRotation
        {
            get { return lr; }
            set { lr = value; }
        }

        public Vector3 localScale
        {
            get { return ls; }
            set { ls = value; }
        }

        public Vector3 position
        {
            get { return p == null ? lp : p.TransformPoint(lp); }
            set { lp = p == null ? value : p.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return p == null ? lr : p.rotation * lr; }
            set { lr = p == null ? value : Quaternion.Inverse(p.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Vector3 localEulerAngles
        {
            get { return lr.eulerAngles; }
            set { lr = Quaternion.Euler(value.x, value.y, value.z); }
        }

        /// <summary>
        /// Scales are multiplied per axis here, so a rotated parent with uneven scale gives a
        /// different value from the engine, which derives lossyScale from the world matrix.
        /// </summary>
        public Vector3 lossyScale
        {
            get { return p == null ? ls : Vector3.Scale(p.lossyScale, ls); }
        }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                var m = Matrix4x4.TRS(lp, lr, ls);
                return p == null ? m : p.localToWorldMatrix * m;
            }
        }

        public Transform parent
        {
            get { return p; }
            set { SetParent(value); }
        }

        public Transform root
        {
            get { return (object)p == null ? this : p.root; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        /// <summary>
        /// An index out of range throws ArgumentOutOfRangeException from the list here, whereas the
        /// engine throws UnityException with a child-out-of-bounds message.
        /// </summary>
        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, p)) return;
            Vector3 pos = position, s = lossyScale;
            Quaternion r = rotation;
            if ((object)p != null) p.children.Remove(this);
            p = parent;
            if ((object)p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = r;
                var q = p == null ? Vector3.one : p.lossyScale;
                ls = new Vector3(s.x / q.x, s.y / q.y, s.z / q.z);
            }
            EngineHost.SyncTree(gameObject);
        }

        public Vector3 TransformPoint(Vector3 position)
        {
            var v = lp + lr * Vector3.Scale(ls, position);
            return p == null ? v : p.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            var v = p == null ? position : p.InverseTransformPoint(position);
            v = Quaternion.Inverse(lr) * (v - lp);
            return new Vector3(v.x / ls.x, v.y / ls.y, v.z / ls.z);
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position);
        }

        public void LookAt(Vector3 worldPosition)
        {
            var d = worldPosition - position;
            if (d != Vector3.zero) rotation = Quaternion.LookRotation(d);
        }

        // Local space, as the engine: localRotation *= Euler(eulers).
        public void Rotate(Vector3 eulers)
        {
            lr = lr * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        }
    }
}
