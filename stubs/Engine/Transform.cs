// Stand-in for the game engine's transforms (UnityEngine): position, rotation and the parent/child tree.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Transform parent { get; private set; }

        public Vector3 position
        {
            // There is no scale in this stub, whereas Unity also multiplies the local position by
            // the parents' scale.
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Transform root => parent == null ? this : parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
            if (worldPositionStays) { position = p; rotation = r; }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        // This transform and all below it, parents first.
        internal IEnumerable<Transform> Tree()
        {
            yield return this;
            foreach (Transform child in children.ToArray())
                foreach (Transform t in child.Tree()) yield return t;
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        public Vector2 sizeDelta;

        /// <summary>
        /// Writes the size straight into sizeDelta, whereas Unity first subtracts the share of the
        /// parent's size that lies between the anchors, so the two agree only when the anchors
        /// meet.
        /// </summary>
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal) sizeDelta.x = size;
            else sizeDelta.y = size;
        }
    }
}
