// Stand-in for Unity's Component and Behaviour (engine not rebuilt): the component's GameObject and
// Transform, the GetComponent family through its GameObject, SendMessage, `enabled` with OnEnable/OnDisable.
using System;

namespace UnityEngine {
    public class Component : Object {
        GameObject owner;

        internal void Attach(GameObject go) { owner = go; }

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name {
            get { return owner.name; }
            set { owner.name = value; }
        }
        public string tag {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        public Collider collider { get { return owner.GetComponent<Collider>(); } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public Component[] GetComponents(Type type) { return owner.GetComponents(type); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public Component GetComponentInChildren(Type type) { return owner.GetComponentInChildren(type); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
        public Component GetComponentInParent(Type type) { return owner.GetComponentInParent(type); }

        public void SendMessage(string methodName) { owner.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
    }

    public class Behaviour : Component {
        bool isEnabled = true;
        internal bool awakened, enableCalled, started;

        public bool enabled {
            get { return isEnabled; }
            set {
                if (isEnabled == value) return;
                isEnabled = value;
                Runtime.EnabledChanged(this);
            }
        }
        internal bool enabledFlag { get { return isEnabled; } set { isEnabled = value; } }

        // Engine components (not scripts) that act when they become active and enabled (AudioSource).
        internal virtual void EngineEnabled() { }
        internal virtual void EngineDisabled() { }
    }
}
