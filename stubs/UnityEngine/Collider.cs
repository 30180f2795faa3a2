// Stand-in for Unity's Collider and BoxCollider (engine not rebuilt): no physics; a box's bounds come from
// its center and size through the transform (positions and scales).
namespace UnityEngine {
    public class Collider : Component {
        public bool enabled = true;

        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public override Bounds bounds {
            get {
                var s = Vector3.Scale(size, transform.lossyScale);
                return new Bounds(transform.TransformPoint(center), new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }
    }
}
