// Stand-in for Unity's Transform and RectTransform: local and world position, rotation and scale
// through the parents, and the children in order.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        private Transform parentTrans;
        private readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTrans; }
        }

        public Vector3 position
        {
            get { return parentTrans == null ? localPosition : parentTrans.TransformPoint(localPosition); }
            set { localPosition = parentTrans == null ? value : parentTrans.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTrans == null ? localRotation : parentTrans.rotation * localRotation; }
            set { localRotation = parentTrans == null ? value : Quaternion.Inverse(parentTrans.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            get { return parentTrans == null ? localScale : Vector3.Scale(parentTrans.lossyScale, localScale); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetAsLastSibling()
        {
            if (parentTrans != null)
            {
                parentTrans.children.Remove(this);
                parentTrans.children.Add(this);
            }
        }

        /// <summary>A child by name, or by a path of names separated by '/'.</summary>
        public Transform Find(string path)
        {
            Transform node = this;
            foreach (string part in path.Split('/'))
            {
                node = node.children.Find(child => child.name == part);
                if (node == null)
                {
                    return null;
                }
            }
            return node;
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            bool was = gameObject.activeInHierarchy;
            if (parentTrans != null)
            {
                parentTrans.children.Remove(this);
            }
            parentTrans = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                localScale = parentTrans == null ? worldScale : Divide(worldScale, parentTrans.lossyScale);
            }
            PlayerLoop.ActiveChanged(gameObject, was);
        }

        internal void Detach()
        {
            if (parentTrans != null)
            {
                parentTrans.children.Remove(this);
                parentTrans = null;
            }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            // Parent scales act here on each axis before rotation. Under a rotated parent with
            // unequal scale the result therefore differs from Unity, whose matrix skews the child.
            return position + rotation * Vector3.Scale(lossyScale, point);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            return Divide(Quaternion.Inverse(rotation) * (point - position), lossyScale);
        }

        /// <summary>Moves along the transform's own axes.</summary>
        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        public void Rotate(Vector3 axis, float angle)
        {
            localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
        }

        private static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        /// <summary>The rectangle around the pivot at the centre.</summary>
        public Rect rect
        {
            // Centred here and taken straight from sizeDelta, while Unity's rect follows the pivot
            // and, when the anchors are apart, the anchors' span as well.
            get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); }
        }
    }
}
