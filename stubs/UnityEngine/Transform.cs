// Stand-in for Unity's Transform (engine not rebuilt): parent and children, local and world position
// through the parents' positions and scales, scale, Euler angles kept as given (no rotation maths).
using System.Collections.Generic;

namespace UnityEngine {
    public class Transform : Component {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        internal Transform() { }

        public Transform parent {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p, bool worldPositionStays) {
            if (p == parentTransform) return;
            Vector3 worldPos = position, worldScale = lossyScale;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = p;
            if (p != null) p.children.Add(this);
            // World rotation is not kept here. localEulerAngles stays as it was, so eulerAngles
            // shifts by the new parent's angles. Unity keeps the world rotation as well when
            // worldPositionStays is true.
            if (worldPositionStays) {
                position = worldPos;
                var ps = p != null ? p.lossyScale : Vector3.one;
                localScale = new Vector3(Keep(worldScale.x, ps.x, localScale.x), Keep(worldScale.y, ps.y, localScale.y),
                    Keep(worldScale.z, ps.z, localScale.z));
            }
            Runtime.RefreshActivation(gameObject);
        }
        static float Keep(float world, float parentScale, float old) { return parentScale == 0f ? old : world / parentScale; }

        internal Vector3 lossyScale {
            get {
                var s = localScale;
                for (var p = parentTransform; p != null; p = p.parentTransform) s = Vector3.Scale(s, p.localScale);
                return s;
            }
        }

        public Vector3 position {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Vector3 eulerAngles {
            get {
                var e = localEulerAngles;
                // The parents' angles are added axis by axis here, unlike Unity, which composes
                // the rotations.
                for (var p = parentTransform; p != null; p = p.parentTransform) e += p.localEulerAngles;
                return e;
            }
            set { localEulerAngles = parentTransform == null ? value : value - parentTransform.eulerAngles; }
        }

        // The point p of this transform's space in world space (scale and position; rotation left out).
        public Vector3 TransformPoint(Vector3 p) {
            var v = Vector3.Scale(p, localScale) + localPosition;
            return parentTransform == null ? v : parentTransform.TransformPoint(v);
        }
        internal Vector3 InverseTransformPoint(Vector3 p) {
            var v = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
            v -= localPosition;
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }
        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        // Find(name): a direct child by name, or a path "a/b" down the children.
        public Transform Find(string name) {
            Transform t = this;
            foreach (var part in name.Split('/')) {
                Transform next = null;
                foreach (var c in t.children) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
    }
}
