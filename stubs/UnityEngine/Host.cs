// The stand-in's own host API (not a Unity API): runs frames, feeds input, resets the engine stand-in.
using System;

namespace UnityEngine {
    public static class Host {
        // Exceptions logged (in messages, coroutines or by Debug.LogException).
        public static int ExceptionCount;
        // Every Debug.Log* line and logged exception; the console when null.
        public static Action<string> onLog;

        internal static void Write(string line) {
            if (onLog != null) onLog(line); else Console.WriteLine(line);
        }

        // One frame of dt seconds: time, pending Starts, Updates, coroutines, destroys; the keys pressed
        // for this frame are released after it.
        public static void Frame(float dt) {
            Time.Advance(dt);
            Input.BeginFrame();
            Runtime.Frame();
            Input.EndFrame();
        }

        // Destroys everything and clears the stand-in's statics: time, input, caches (PlayerPrefs are
        // read again from their file), the quit record, the exception count.
        public static void Reset() {
            Runtime.Reset();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Reset();
            Resources.Reset();
            Application.quitRequested = false;
            ExceptionCount = 0;
        }

        // A touch on the object as NGUI's camera gives it in its Update, after the pending Starts:
        // OnPress(true), OnPress(false), OnClick.
        public static void Tap(GameObject go) {
            if (go == null || !go.activeInHierarchy) {
                Debug.LogWarning("Tap on an object that is not active: " + (go == null ? "null" : go.name));
                return;
            }
            Runtime.StartPending();
            go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }

        // The key is down (GetKey, GetKeyDown) during the next frame only.
        public static void PressKey(KeyCode key) { Input.Press(key); }

        // OnApplicationPause(paused) to every running MonoBehaviour, as the phone does.
        public static void Pause(bool paused) { Runtime.Broadcast("OnApplicationPause", paused); }
    }
}
