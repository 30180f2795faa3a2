// Stand-in for Unity's GameObject (engine not rebuilt): components, activation through the hierarchy
// (Awake, OnEnable, OnDisable), tags, Find, SendMessage/BroadcastMessage.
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

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) {
            this.name = name;
            cachedTransform = new Transform();
            cachedTransform.Attach(this);
            components.Add(cachedTransform);
            if (!Runtime.building) Runtime.Register(this);
        }
        public GameObject(string name, params Type[] components) : this(name) {
            foreach (var t in components) AddComponent(t);
        }

        public GameObject gameObject { get { return this; } }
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

        public bool CompareTag(string tag) { return this.tag == tag; }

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
        public Component GetComponent(string type) {
            foreach (var c in components) if (!c.destroyed && c.GetType().Name == type) return c;
            return null;
        }
        public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
        public Component[] GetComponents(Type type) {
            return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
        }

        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
        public Component GetComponentInChildren(Type type, bool includeInactive) {
            return ComponentsInChildren(type, includeInactive).FirstOrDefault();
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) {
            return ComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) {
            return ComponentsInChildren(type, includeInactive).ToArray();
        }
        IEnumerable<Component> ComponentsInChildren(Type type, bool includeInactive) {
            if (!includeInactive && !activeInHierarchy) yield break;
            foreach (var c in GetComponents(type)) yield return c;
            foreach (var child in cachedTransform.children.ToArray()) {
                if (!includeInactive && !child.gameObject.selfActive) continue;
                foreach (var c in child.gameObject.ComponentsInChildren(type, includeInactive)) yield return c;
            }
        }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
        public Component GetComponentInParent(Type type) {
            return ComponentsInParent(type, false).FirstOrDefault();
        }
        public T[] GetComponentsInParent<T>(bool includeInactive = false) {
            return ComponentsInParent(typeof(T), includeInactive).Cast<T>().ToArray();
        }
        IEnumerable<Component> ComponentsInParent(Type type, bool includeInactive) {
            for (var t = cachedTransform; t != null; t = t.parent) {
                if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
                foreach (var c in t.gameObject.GetComponents(type)) yield return c;
            }
        }

        // Messages -----------------------------------------------------------------------------
        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) {
            if (!Runtime.SendMessage(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) {
            bool received = false;
            foreach (var go in Runtime.Hierarchy(this).ToList())
                if (go.activeInHierarchy && Runtime.SendMessage(go, methodName, parameter)) received = true;
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        // Finding ------------------------------------------------------------------------------
        public static GameObject Find(string name) {
            foreach (var go in Runtime.LiveObjects()) {
                if (!go.activeInHierarchy) continue;
                if (name.Contains("/")) {
                    if (Runtime.PathOf(go).EndsWith(name.TrimStart('/')) &&
                        (Runtime.PathOf(go) == name.TrimStart('/') || Runtime.PathOf(go).EndsWith("/" + name.TrimStart('/'))))
                        return go;
                } else if (go.name == name) return go;
            }
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag) {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) {
            return Runtime.LiveObjects().Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
        }
    }
}
