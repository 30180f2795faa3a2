// Stand-in for Unity's Instantiate (engine not rebuilt): the whole GameObject hierarchy is cloned, its
// serialized fields copied (see Serialization), references into the cloned hierarchy pointed at the clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine {
    internal static class Cloner {
        internal static Object Clone(Object original) {
            var go = original as GameObject;
            var comp = original as Component;
            if (go == null && comp == null) {
                // An asset (ScriptableObject, ...): a copy of its serialized fields.
                var copy = (Object)Create(original.GetType());
                CopyFields(original, copy, new Dictionary<object, object>(), 0);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var source = go ?? comp.gameObject;
            var map = new Dictionary<object, object>();
            var clones = new List<GameObject>();
            bool wasBuilding = Runtime.building;
            Runtime.building = true;
            GameObject root;
            try {
                root = CloneNode(source, null, map, clones);
                root.name = source.name + "(Clone)";
                root.transform.localPosition = source.transform.position;
                foreach (var pair in map.ToList())
                    if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map, 0);
            } finally {
                Runtime.building = wasBuilding;
            }
            Runtime.RegisterTree(clones);
            return go != null ? (Object)root : (Object)map[comp];
        }

        static GameObject CloneNode(GameObject src, Transform parent, Dictionary<object, object> map, List<GameObject> clones) {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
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
                var copy = (Component)Create(c.GetType());
                copy.Attach(go);
                go.components.Add(copy);
                if (c is Behaviour b) ((Behaviour)copy).enabledFlag = b.enabledFlag;
                map[c] = copy;
            }
            foreach (var child in st.children) CloneNode(child.gameObject, t, map, clones);
            return go;
        }

        static object Create(Type type) {
            return Activator.CreateInstance(type, true);
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth) {
            foreach (var f in Serialization.Fields(src.GetType()))
                f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, depth));
        }

        // Unity stops serializing nested plain classes at a depth of 10.
        static object CopyValue(object value, Type type, Dictionary<object, object> map, int depth) {
            if (value == null) return null;
            var obj = value as Object;
            if (obj != null) {
                object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            var t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return value;
            if (depth >= 10) return null;
            var element = Serialization.ElementType(t);
            if (element != null) {
                var items = ((IEnumerable)value).Cast<object>().Select(x => CopyValue(x, element, map, depth + 1)).ToList();
                if (t.IsArray) {
                    var array = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                    return array;
                }
                var list = (IList)Activator.CreateInstance(t);
                foreach (var item in items) list.Add(item);
                return list;
            }
            if (t.IsValueType && t.Namespace == "UnityEngine") return value;
            object copy;
            if (t.IsValueType) copy = Activator.CreateInstance(t);
            else {
                var ctor = t.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                copy = ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(t);
            }
            CopyFields(value, copy, map, depth + 1);
            return copy;
        }
    }
}
