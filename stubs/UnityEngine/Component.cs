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

        public Collider collider { get { return owner.GetComponent<Collider>(); } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component[] GetComponents(Type type) { return owner.GetComponents(type); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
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
