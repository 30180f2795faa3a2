// Stand-in for Unity's MonoBehaviour (engine not rebuilt): coroutines; its messages (Awake,
// OnEnable, Start, Update, ...) are found by reflection and called by the frame loop (Runtime).
using System;
using System.Collections;
using System.Linq;

namespace UnityEngine {
    public class MonoBehaviour : Behaviour {
        public Coroutine StartCoroutine(IEnumerator routine) {
            return Coroutines.Start(this, routine, null);
        }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value) {
            var m = Messages.Find(GetType(), methodName);
            if (m == null) {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            return Coroutines.Start(this, routine, methodName);
        }

        public void StopCoroutine(string methodName) { Coroutines.Stop(this, r => r.methodName == methodName); }
        public void StopAllCoroutines() { Coroutines.Stop(this, r => true); }

    }

    public sealed class Coroutine {
        internal Coroutines.Routine routine;
        internal Coroutine() { }
    }

    public sealed class WaitForSeconds {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
