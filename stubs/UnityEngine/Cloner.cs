// Stand-in for Unity's Instantiate (engine not rebuilt): the whole GameObject hierarchy is cloned, its
// serialized fields copied (see Serialization), references into the cloned hierarchy pointed at the clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    internal static class Cloner {
        internal static Object Clone(Object original) {
            var go = original as GameObject;
            var comp = original as Component;
            var source = go ?? comp.gameObject;
            var map = new Dictionary<object, object>();
            var clones = new List<GameObject>();
            bool wasBuilding = Runtime.building;
            Runtime.building = true;
            GameObject root;
            try {
                root = CloneNode(source, null, map, clones);
                root.name = source.name + "(Clone)";
                // Only the position is taken in world space; rotation stays the source's local
                // one, whereas Unity's clone takes the source's world rotation.
                root.transform.localPosition = source.transform.position;
                foreach (var pair in map.ToList())
                    if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            } finally {
                Runtime.building = wasBuilding;
            }
            Runtime.RegisterTree(clones);
            return go != null ? (Object)root : (Object)map[comp];
        }

        static GameObject CloneNode(GameObject src, Transform parent, Dictionary<object, object> map, List<GameObject> clones) {
            var go = new GameObject(src.name) { tag = src.tag };
            clones.Add(go);
            if (!src.activeSelf) go.SetActive(false);
            var t = go.transform;
            if (parent != null) t.SetParent(parent, false);
            var st = src.transform;
            t.localPosition = st.localPosition;
            t.localScale = st.localScale;
            t.localEulerAngles = st.localEulerAngles;
            map[src] = go;
            map[st] = t;
            foreach (var c in src.components) {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(go);
                go.components.Add(copy);
                if (c is Behaviour b) ((Behaviour)copy).enabledFlag = b.enabledFlag;
                map[c] = copy;
            }
            foreach (var child in st.children) CloneNode(child.gameObject, t, map, clones);
            return go;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map) {
            foreach (var f in Serialization.Fields(src.GetType()))
                f.SetValue(dst, CopyValue(f.GetValue(src), map));
        }

        static object CopyValue(object value, Dictionary<object, object> map) {
            if (value == null) return null;
            var obj = value as Object;
            if (obj != null) {
                object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            var t = value.GetType();
            if (t.IsValueType || t == typeof(string)) return value;
            var element = Serialization.ElementType(t);
            if (element != null)
                return Serialization.Collection(t, element, ((IEnumerable)value).Cast<object>().Select(x => CopyValue(x, map)).ToList());
            var copy = Serialization.Create(t);
            CopyFields(value, copy, map);
            return copy;
        }
    }
}
