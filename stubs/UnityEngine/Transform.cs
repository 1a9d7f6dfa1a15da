// Stand-in for the Unity engine API (UnityEngine.Transform): a parent/child hierarchy with
// position, rotation and scale, world values computed from the parents.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, q = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : q.x / s.x, s.y == 0 ? 0 : q.y / s.y, s.z == 0 ? 0 : q.z / s.z);
        }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            bool wasActive = gameObject.activeInHierarchy;
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Engine.RemoveRoot(gameObject);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            else Engine.AddRoot(gameObject);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = newParent == null ? Vector3.one : newParent.lossyScale;
                localScale = new Vector3(ps.x == 0 ? 0 : scale.x / ps.x, ps.y == 0 ? 0 : scale.y / ps.y, ps.z == 0 ? 0 : scale.z / ps.z);
            }
            if (!wasActive && gameObject.activeInHierarchy) Engine.Activated(gameObject);
        }

        internal void SetParentRaw(Transform p) { parentTransform = p; p.children.Add(this); }

        /// <summary>A child by name, or by a path of names ("a/b"); inactive children included.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }

        /// <summary>
        /// Turns about the axis as given in the parent's frame, unlike Unity, whose Rotate(axis,
        /// angle) by default turns about that axis in the object's own frame.
        /// </summary>
        public void Rotate(Vector3 axis, float angle) { localRotation = Quaternion.AngleAxis(angle, axis) * localRotation; }
        public void Rotate(Vector3 euler) { localRotation = localRotation * Quaternion.Euler(euler); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
    }
}
