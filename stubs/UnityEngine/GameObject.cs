// Stand-in for Unity's GameObject (engine not rebuilt): components, activation through the hierarchy
// (Awake, OnEnable, OnDisable), tags, Find, SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool live;          // in the scene (a loaded prefab or a clone being built is not)
        internal bool activeState;   // the activeInHierarchy its components were last told about
        bool selfActive = true;
        Transform cachedTransform;

        /// <summary>
        /// Takes any string, while Unity's tag setter throws for a tag that is not defined in the
        /// project.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name) {
            this.name = name;
            cachedTransform = new Transform();
            cachedTransform.Attach(this);
            components.Add(cachedTransform);
            if (!Runtime.building) Runtime.Register(this);
        }

        public Transform transform { get { return cachedTransform; } }

        public bool activeSelf { get { return selfActive; } }
        public bool activeInHierarchy {
            get {
                for (var t = cachedTransform; t != null; t = t.parent)
                    if (!t.gameObject.selfActive) return false;
                return true;
            }
        }

        public void SetActive(bool value) {
            if (selfActive == value) return;
            selfActive = value;
            Runtime.RefreshActivation(this);
        }

        // Components ---------------------------------------------------------------------------
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type) {
            var c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            Runtime.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) {
            foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component[] GetComponents(Type type) {
            return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
        }

        public T GetComponentInChildren<T>() { return (T)(object)ComponentsInChildren(typeof(T)).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() {
            return ComponentsInChildren(typeof(T)).Cast<T>().ToArray();
        }
        // Depth first, this object first; active objects only, as Unity's.
        IEnumerable<Component> ComponentsInChildren(Type type) {
            if (!activeInHierarchy) yield break;
            foreach (var c in GetComponents(type)) yield return c;
            foreach (var child in cachedTransform.children.ToArray())
                foreach (var c in child.gameObject.ComponentsInChildren(type)) yield return c;
        }

        public T GetComponentInParent<T>() { return (T)(object)ComponentsInParent(typeof(T)).FirstOrDefault(); }
        // This object, then its parents; active objects only, as Unity's.
        IEnumerable<Component> ComponentsInParent(Type type) {
            for (var t = cachedTransform; t != null; t = t.parent) {
                if (!t.gameObject.activeInHierarchy) continue;
                foreach (var c in t.gameObject.GetComponents(type)) yield return c;
            }
        }

        // Messages -----------------------------------------------------------------------------
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) {
            if (!Runtime.SendMessage(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // Finding ------------------------------------------------------------------------------
        // An active object by name, or by a path "a/b" of names down the hierarchy ("/a/b": from a root).
        public static GameObject Find(string name) {
            foreach (var go in Runtime.LiveObjects()) {
                if (!go.activeInHierarchy) continue;
                if (!name.Contains("/")) { if (go.name == name) return go; continue; }
                var path = Runtime.PathOf(go);
                if (path == name.TrimStart('/') || (!name.StartsWith("/") && path.EndsWith("/" + name))) return go;
            }
            return null;
        }
        /// <summary>
        /// Any tag is looked up here: a tag that no object carries gives null, or an empty array
        /// below, while Unity throws for a tag not defined in the project.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }
        public static GameObject[] FindGameObjectsWithTag(string tag) {
            return Runtime.LiveObjects().Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
        }
    }
}
