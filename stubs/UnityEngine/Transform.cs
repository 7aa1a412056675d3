// Stand-in for UnityEngine.Transform: the parent/child tree with local and world position, rotation and scale.
// A child looked up by name or index that does not exist is made empty on demand, as the scene would have held it.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal Transform parentValue;
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>Setting the parent keeps the world position, rotation and scale, as in Unity.</summary>
        public Transform parent
        {
            get
            {
                // An object made on demand when it was looked up by name stood under a parent in the missing scene: the
                // code that reads that parent gets an empty one, made on demand in turn.
                if (parentValue == null && gameObject.madeOnDemand && !gameObject.destroyed)
                {
                    var made = new GameObject("(parent of " + name + ")") { madeOnDemand = true, madeParent = true, keepOnLoad = gameObject.keepOnLoad };
                    SetParentKeepLocal(made.transform);
                }
                return parentValue;
            }
            set
            {
                gameObject.madeOnDemand = false;
                Vector3 p = position, s = lossyScale;
                Quaternion r = rotation;
                SetParentKeepLocal(value);
                position = p;
                rotation = r;
                Vector3 ps = parentValue == null ? Vector3.one : parentValue.lossyScale;
                localScale = new Vector3(ps.x == 0 ? 0 : s.x / ps.x, ps.y == 0 ? 0 : s.y / ps.y, ps.z == 0 ? 0 : s.z / ps.z);
            }
        }
        internal void SetParentKeepLocal(Transform value)
        {
            bool wasActive = gameObject.activeInHierarchy;
            if (parentValue != null) parentValue.children.Remove(this);
            parentValue = value;
            if (value != null) value.children.Add(this);
            if (wasActive != gameObject.activeInHierarchy) Engine.ActivationChanged(gameObject, !wasActive);
        }
        public Transform root { get { Transform t = this; while (t.parentValue != null) t = t.parentValue; return t; } }
        public int childCount { get { return children.Count; } }
        public int GetChildCount() { return children.Count; }
        /// <summary>An index past the children that exist makes empty children up to it, as the prefab would have held them.</summary>
        public Transform GetChild(int index)
        {
            while (index >= children.Count) MakeChild("New Game Object");
            return children[index];
        }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                if (part.Length == 0) continue;
                t = t.children.Find(c => c.name == part) ?? t.MakeChild(part);
            }
            return t;
        }
        public Transform FindChild(string name) { return Find(name); }
        /// <summary>An empty child; under a prefab it is part of the prefab (kept out of the scene).</summary>
        internal Transform MakeChild(string name)
        {
            var child = new GameObject(name).transform;
            child.SetParentKeepLocal(this);
            if (root.gameObject.isAsset) { Engine.objects.Remove(child.gameObject); child.gameObject.isAsset = true; }
            return child;
        }

        public Vector3 position
        {
            get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
            set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
            set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }
        public Vector3 lossyScale { get { return parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); } }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, d = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
        }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
        public void Translate(Vector3 translation, Space relativeTo) { position += relativeTo == Space.Self ? TransformDirection(translation) : translation; }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
        public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles, Space.Self); }
        public void Rotate(Vector3 eulerAngles, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(eulerAngles);
            if (relativeTo == Space.Self) localRotation = localRotation * q; else rotation = q * rotation;
        }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
        /// <summary>The old form: turns about a world axis by an angle in radians.</summary>
        public void RotateAround(Vector3 axis, float angle) { rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation; }
    }
}
