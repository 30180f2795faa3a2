// Stand-in for Unity's Input (engine not rebuilt): keys pressed by the host (Host.PressKey) are down for
// one frame; the acceleration is set by the host.
using System.Collections.Generic;

namespace UnityEngine {
    // The keys the game reads: Escape (Android's back key), X and Z (debug keys).
    public enum KeyCode { Escape = 27, X = 120, Z = 122 }

    public static class Input {
        static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        // Settable by the host (the phone lying flat reads (0, 0, -1)).
        public static Vector3 acceleration = new Vector3(0f, 0f, -1f);

        public static bool GetKey(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        internal static void Press(KeyCode key) { pending.Add(key); }
        internal static void BeginFrame() {
            down.Clear();
            down.UnionWith(pending);
            pending.Clear();
        }
        internal static void EndFrame() { down.Clear(); }
        internal static void Reset() {
            pending.Clear();
            down.Clear();
            acceleration = new Vector3(0f, 0f, -1f);
        }
    }
}
