// Stand-in for Unity's asset deserialization (engine not rebuilt): prefabs and ScriptableObject assets
// are JSON files (System.Text.Json).
//
// *.prefab: one GameObject node, the root:
//   { "name": "Dialog", "tag": "Untagged", "layer": 0, "active": true,
//     "position": [x, y, z], "scale": [x, y, z], "euler": [x, y, z],      (the Transform's local values)
//     "components": [ { "type": "UILabel", "enabled": true, "fields": { "text": "Hi" } } ],
//     "children": [ { node }, ... ] }
//   Every key but "name" may be left out (tag Untagged, active, no components, no children).
//   A component entry of type "Transform" sets fields of the existing Transform.
// *.asset: { "type": "HeroMetadata", "fields": { ... } }; the asset's name is its file name.
//
// Field values ("fields" names a serialized field, else a public settable property):
//   number, string, bool; enum by name ("Loop", or "A, B" for flags) or number;
//   Vector3: [x, y, z] or {"x": .., "y": .., "z": ..}; Color: [r, g, b(, a)], {"r": .., ...} or "#RRGGBB(AA)";
//   arrays and List<>: [ values ];
//   [Serializable] classes and structs (EventDelegate too): { "member": value, ... };
//   a GameObject, component or interface inside the same prefab: {"ref": "Child/Grandchild", "type": "UISprite"}
//     (path below the prefab's root, "" for the root itself; "type" optional: the field's type is used);
//   an asset: {"asset": "Effects/Wind 1"} (its Resources path; inside an AssetBundle, its name there first);
//     a missing Texture or AudioClip asset is a blank placeholder;
//   null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine {
    internal static class AssetReader {
        internal sealed class Context {
            internal AssetStore store;
            internal GameObject root;
            internal string asset;
        }

        static readonly JsonDocumentOptions options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

        internal static GameObject ReadPrefab(string name, byte[] data, AssetStore store, Action<Object> register) {
            using (var doc = JsonDocument.Parse(data, options)) {
                var pending = new List<KeyValuePair<object, JsonElement>>();
                bool wasBuilding = Runtime.building;
                Runtime.building = true;
                try {
                    var root = BuildNode(doc.RootElement, null, pending);
                    root.name = name;
                    register(root);
                    var ctx = new Context { store = store, root = root, asset = name };
                    foreach (var p in pending) ApplyMembers(p.Key, p.Value, ctx);
                    return root;
                } finally {
                    Runtime.building = wasBuilding;
                }
            }
        }

        internal static ScriptableObject ReadScriptableObject(string name, byte[] data, AssetStore store, Action<Object> register) {
            using (var doc = JsonDocument.Parse(data, options)) {
                var typeName = doc.RootElement.GetProperty("type").GetString();
                var type = Serialization.FindType(typeName);
                if (type == null) throw new Exception("Asset " + name + ": unknown type " + typeName);
                var so = ScriptableObject.CreateInstance(type);
                so.name = name;
                register(so);
                JsonElement fields;
                if (doc.RootElement.TryGetProperty("fields", out fields))
                    ApplyMembers(so, fields, new Context { store = store, asset = name });
                return so;
            }
        }

        static GameObject BuildNode(JsonElement node, Transform parent, List<KeyValuePair<object, JsonElement>> pending) {
            JsonElement v;
            var go = new GameObject(node.TryGetProperty("name", out v) ? v.GetString() : "GameObject");
            if (node.TryGetProperty("tag", out v)) go.tag = v.GetString();
            if (node.TryGetProperty("layer", out v)) go.layer = v.GetInt32();
            if (node.TryGetProperty("active", out v) && !v.GetBoolean()) go.SetActive(false);
            var t = go.transform;
            if (parent != null) t.SetParent(parent, false);
            if (node.TryGetProperty("position", out v)) t.localPosition = (Vector3)Value(v, typeof(Vector3), null);
            if (node.TryGetProperty("scale", out v)) t.localScale = (Vector3)Value(v, typeof(Vector3), null);
            if (node.TryGetProperty("euler", out v)) t.localEulerAngles = (Vector3)Value(v, typeof(Vector3), null);
            if (node.TryGetProperty("components", out v)) {
                foreach (var c in v.EnumerateArray()) {
                    var typeName = c.GetProperty("type").GetString();
                    var type = Serialization.FindType(typeName);
                    if (type == null || !typeof(Component).IsAssignableFrom(type))
                        throw new Exception("Prefab node " + go.name + ": unknown component type " + typeName);
                    var comp = type == typeof(Transform) ? t : go.AddComponent(type);
                    JsonElement e;
                    if (c.TryGetProperty("enabled", out e) && !e.GetBoolean()) {
                        if (comp is Behaviour b) b.enabledFlag = false;
                        else if (comp is Collider col) col.enabled = false;
                    }
                    if (c.TryGetProperty("fields", out e)) pending.Add(new KeyValuePair<object, JsonElement>(comp, e));
                }
            }
            if (node.TryGetProperty("children", out v))
                foreach (var child in v.EnumerateArray()) BuildNode(child, t, pending);
            return go;
        }

        const BindingFlags MemberFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static void ApplyMembers(object target, JsonElement fields, Context ctx) {
            var type = target.GetType();
            foreach (var p in fields.EnumerateObject()) {
                var field = Serialization.Fields(type).FirstOrDefault(f => f.Name == p.Name);
                if (field != null) {
                    field.SetValue(target, Value(p.Value, field.FieldType, ctx));
                    continue;
                }
                var prop = type.GetProperty(p.Name, BindingFlags.Instance | BindingFlags.Public);
                if (prop != null && prop.CanWrite && prop.GetIndexParameters().Length == 0) {
                    prop.SetValue(target, Value(p.Value, prop.PropertyType, ctx));
                    continue;
                }
                throw new Exception((ctx != null ? ctx.asset + ": " : "") + type.Name + " has no serialized field or public property " + p.Name);
            }
        }

        static readonly string[] xyz = { "x", "y", "z" }, rgba = { "r", "g", "b", "a" };

        internal static object Value(JsonElement v, Type type, Context ctx) {
            if (v.ValueKind == JsonValueKind.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (type == typeof(bool)) return v.GetBoolean();
            if (type.IsEnum) {
                if (v.ValueKind == JsonValueKind.String) return Enum.Parse(type, v.GetString());
                return Enum.ToObject(type, v.GetInt64());
            }
            if (type.IsPrimitive || type == typeof(decimal))
                return Convert.ChangeType(v.ValueKind == JsonValueKind.String ? double.Parse(v.GetString(), CultureInfo.InvariantCulture) : v.GetDouble(), type, CultureInfo.InvariantCulture);
            if (typeof(Object).IsAssignableFrom(type) || type.IsInterface) return Reference(v, type, ctx);
            if (type == typeof(object)) {
                switch (v.ValueKind) {
                    case JsonValueKind.String: return v.GetString();
                    case JsonValueKind.True: return true;
                    case JsonValueKind.False: return false;
                    case JsonValueKind.Number: return v.TryGetInt32(out var i) ? (object)i : v.GetDouble();
                    default: return Reference(v, typeof(Object), ctx);
                }
            }
            var element = Serialization.ElementType(type);
            if (element != null) {
                var items = v.EnumerateArray().Select(e => Value(e, element, ctx)).ToList();
                if (type.IsArray) {
                    var array = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                    return array;
                }
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in items) list.Add(item);
                return list;
            }
            if (v.ValueKind == JsonValueKind.Array && type.IsValueType) {
                // Vector3 and Color written as arrays.
                var names = type == typeof(Color) ? rgba : xyz;
                object boxed = type == typeof(Color) ? (object)Color.black : Activator.CreateInstance(type);
                int n = 0;
                foreach (var e in v.EnumerateArray()) {
                    var f = type.GetField(names[n++]);
                    f.SetValue(boxed, Value(e, f.FieldType, ctx));
                }
                return boxed;
            }
            if (v.ValueKind == JsonValueKind.String && type == typeof(Color)) {
                var hex = v.GetString().TrimStart('#');
                Func<int, float> at = i => i + 2 <= hex.Length ? int.Parse(hex.Substring(i, 2), NumberStyles.HexNumber) / 255f : 1f;
                return new Color(at(0), at(2), at(4), at(6));
            }
            // A [Serializable] class or struct: its members by name.
            object obj = type.IsValueType ? Activator.CreateInstance(type) : Create(type);
            ApplyMembers(obj, v, ctx);
            return obj;
        }

        static object Create(Type type) {
            var ctor = type.GetConstructor(MemberFlags, null, Type.EmptyTypes, null);
            return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
        }

        static Object Reference(JsonElement v, Type type, Context ctx) {
            JsonElement e;
            if (v.TryGetProperty("ref", out e)) {
                if (ctx == null || ctx.root == null) throw new Exception("A {\"ref\"} is only valid inside a prefab");
                var path = e.GetString();
                var t = path == "" || path == "." ? ctx.root.transform : ctx.root.transform.Find(path);
                if (t == null) throw new Exception(ctx.asset + ": no object at " + path);
                var want = type;
                JsonElement tn;
                if (v.TryGetProperty("type", out tn)) want = Serialization.FindType(tn.GetString()) ?? throw new Exception(ctx.asset + ": unknown type " + tn.GetString());
                if (want == typeof(GameObject) || want == typeof(Object)) return t.gameObject;
                var comp = t.gameObject.GetComponent(want);
                if (comp == null) throw new Exception(ctx.asset + ": no " + want.Name + " at " + path);
                return comp;
            }
            if (v.TryGetProperty("asset", out e)) {
                var path = e.GetString();
                Object found = null;
                if (ctx != null && ctx.store != null && !(ctx.store is FolderStore)) found = ctx.store.Load(path, type, true);
                if (found == null) found = Resources.Load(path, type);
                if (found == null && (type == typeof(Texture) || type == typeof(Texture2D))) found = new Texture2D(8, 8) { name = path };
                if (found == null && type == typeof(AudioClip)) found = new AudioClip { name = path };
                if (found == null) throw new Exception((ctx != null ? ctx.asset + ": " : "") + "no asset " + path + " of type " + type.Name);
                return found;
            }
            throw new Exception("A reference is {\"ref\": path} or {\"asset\": path}, not " + v.GetRawText());
        }
    }
}
