// Stand-in for Unity's coroutine scheduler (engine not rebuilt): a coroutine runs to its first yield at
// once; null is the next frame, WaitForSeconds counts scaled time, a Coroutine, IEnumerator or WWW is waited for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    internal static class Coroutines {
        internal class Routine {
            internal MonoBehaviour owner;
            internal IEnumerator root;
            internal string methodName;
            internal bool done;
            internal int yieldFrame;
            internal float resumeAt = float.NegativeInfinity;
            internal WWW www;
            internal Routine waitingFor;
            internal readonly List<Routine> waiters = new List<Routine>();
        }

        static readonly List<Routine> routines = new List<Routine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName) {
            if (routine == null) return null;
            if (!owner.gameObject.live || !owner.gameObject.activeInHierarchy) {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var r = new Routine { owner = owner, root = routine, methodName = methodName };
            routines.Add(r);
            Step(r);
            return new Coroutine { routine = r };
        }

        static void Step(Routine r) {
            if (r.done) return;
            r.waitingFor = null; r.www = null; r.resumeAt = float.NegativeInfinity;
            bool more;
            try {
                more = r.root.MoveNext();
            } catch (Exception e) {
                Debug.LogException(e);
                more = false;
            }
            if (r.done) return;   // stopped from inside
            if (!more) { Finish(r); return; }
            r.yieldFrame = Time.frameCount;
            var y = r.root.Current;
            if (y is WaitForSeconds ws) r.resumeAt = Time.time + ws.seconds;
            else if (y is WWW w) r.www = w;
            else if (y is Coroutine c) Wait(r, c.routine);
            else if (y is IEnumerator e) {
                var child = Start(r.owner, e, null);
                Wait(r, child != null ? child.routine : null);
            }
        }

        static void Wait(Routine r, Routine child) {
            if (child == null || child.done) return;   // next frame
            r.waitingFor = child;
            child.waiters.Add(r);
        }

        static void Finish(Routine r) {
            r.done = true;
            routines.Remove(r);
            foreach (var w in r.waiters.ToArray())
                if (!w.done && w.waitingFor == r) Step(w);
        }

        static bool Ready(Routine r) {
            if (r.done || r.waitingFor != null) return false;
            if (r.yieldFrame >= Time.frameCount) return false;
            if (r.www != null) return r.www.isDone;
            return Time.time >= r.resumeAt;
        }

        internal static void Tick() {
            foreach (var r in routines.ToArray())
                if (Ready(r)) Step(r);
        }

        internal static void Stop(MonoBehaviour owner, Func<Routine, bool> match) {
            foreach (var r in routines.Where(r => r.owner == (object)owner && match(r)).ToArray()) {
                r.done = true;
                routines.Remove(r);
            }
        }

        internal static void Clear() { routines.Clear(); }
    }
}
