// Stand-in for the Unity engine (UnityEngine): Transform with parent chains; local Euler angles are the stored truth.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Vector3 localEuler;

        internal Transform()
        {
            localScale = Vector3.one;
        }

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; }
        public Transform parent => parentTransform;
        public int childCount => children.Count;

        public Vector3 localEulerAngles
        {
            get { return localEuler; }
            set { localEuler = Wrap(value); }
        }

        public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        // parent.position + parent.rotation * Scale(parent.lossyScale, localPosition)
        public Vector3 position
        {
            get
            {
                if (parentTransform == null)
                    return localPosition;
                return parentTransform.position + parentTransform.Rotation() * Vector3.Scale(parentTransform.lossyScale, localPosition);
            }
            set
            {
                if (parentTransform == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 local = Quaternion.Inverse(parentTransform.Rotation()) * (value - parentTransform.position);
                Vector3 s = parentTransform.lossyScale;
                localPosition = new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
            }
        }

        // The sum of the chain's Euler angles; setting it sets the local angles that give that sum.
        public Vector3 eulerAngles
        {
            // Unity composes the parent and local rotations as quaternions; adding Euler angles,
            // as here, agrees with that only when the rotations are about a single axis.
            get { return parentTransform == null ? localEuler : Wrap(parentTransform.eulerAngles + localEuler); }
            set { localEulerAngles = parentTransform == null ? value : value - parentTransform.eulerAngles; }
        }

        // Keeps the local values.
        public void SetParent(Transform parent)
        {
            Link(parent);
            Engine.Activate(Engine.Components(Engine.Tree(gameObject)));
        }

        public Transform GetChild(int index) => children[index];

        // Children, inactive too, by name or "A/B" path.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
                if ((t = t.children.Find(c => c.name == part)) == null)
                    return null;
            return t;
        }

        public void Rotate(Vector3 eulers) => localEulerAngles = localEuler + eulers;

        public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        internal void Link(Transform newParent)
        {
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null)
                newParent.children.Add(this);
        }

        Quaternion Rotation()
        {
            Quaternion local = Quaternion.Euler(localEuler.x, localEuler.y, localEuler.z);
            return parentTransform == null ? local : parentTransform.Rotation() * local;
        }

        static Vector3 Wrap(Vector3 v) => new Vector3(Wrap(v.x), Wrap(v.y), Wrap(v.z));

        static float Wrap(float angle) => ((angle % 360f) + 360f) % 360f;

        static float Div(float a, float b) => b == 0f ? 0f : a / b;
    }
}
