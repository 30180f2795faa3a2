// Stand-in for Unity's Camera (engine not rebuilt): Camera.main is the active camera tagged MainCamera.
namespace UnityEngine {
    public sealed class Camera : Behaviour {
        public static Camera main {
            get {
                foreach (var go in GameObject.FindGameObjectsWithTag("MainCamera")) {
                    var cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled) return cam;
                }
                return null;
            }
        }
    }
}
