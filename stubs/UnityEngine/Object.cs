// Stand-in for Unity's UnityEngine.Object (engine not rebuilt): name, null-check of destroyed objects,
// Instantiate (clone of a whole GameObject hierarchy), Destroy at the end of the frame, FindObjectOfType.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Object {
        static int nextId = 1;
        readonly int instanceId = nextId++;
        string objectName = "";
        internal bool destroyed;

        public virtual string name {
            get { return objectName; }
            set { objectName = value; }
        }

        public int GetInstanceID() { return instanceId; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        /// <summary>
        /// Compares references only, so a destroyed object does not Equals(null) here, while
        /// Unity's Equals, like ==, treats it as null.
        /// </summary>
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return instanceId; }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

        public static bool operator ==(Object a, Object b) {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        // Instantiate: a GameObject (or a component's GameObject) is cloned with its whole hierarchy.
        public static Object Instantiate(Object original) {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            return Cloner.Clone(original);
        }

        public static void Destroy(Object obj) {
            if (IsNull(obj)) return;
            Runtime.ScheduleDestroy(obj);
        }

        /// <summary>
        /// Does nothing here, while Unity keeps the target's root alive through scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static T FindObjectOfType<T>() where T : Object {
            return (T)FindObjectsOfType(typeof(T)).FirstOrDefault();
        }
        public static T[] FindObjectsOfType<T>() where T : Object {
            return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        }
        public static Object[] FindObjectsOfType(Type type) {
            var found = new List<Object>();
            foreach (var go in Runtime.LiveObjects()) {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (var c in go.components)
                    if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }
    }
}
