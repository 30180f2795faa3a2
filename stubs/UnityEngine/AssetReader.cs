// Stand-in for Unity's asset deserialization (engine not rebuilt): prefabs and ScriptableObject assets
// are JSON files (System.Text.Json).
//
// *.prefab: one GameObject node, the root:
//   { "name": "Dialog", "tag": "Untagged", "active": true,
//     "position": [x, y, z], "scale": [x, y, z], "euler": [x, y, z],      (the Transform's local values)
//     "components": [ { "type": "UILabel", "enabled": true, "fields": { "text": "Hi" } } ],
//     "children": [ { node }, ... ] }
//   Every key but "name" may be left out (tag Untagged, active, no components, no children).
// *.asset: { "type": "HeroMetadata", "fields": { ... } }; the asset's name is its file name.
//
// Field values ("fields" names a serialized field, else a public settable property):
//   number, string, bool; enum by name ("Loop");
//   Vector3: [x, y, z]; Color: [r, g, b(, a)];
//   arrays and List<>: [ values ];
//   [Serializable] classes (EventDelegate too): { "member": value, ... };
//   a GameObject or component inside the same prefab: {"ref": "Child/Grandchild", "type": "UISprite"}
//     (path below the prefab's root, "" for the root itself; "type" optional: the field's type is used);
//   an asset: {"asset": "Effects/Wind 1"} (its Resources path); a missing AudioClip asset is a silent placeholder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {
    internal static class AssetReader {
        internal sealed class Context {
            internal GameObject root;
            internal string asset;
        }

        static readonly JsonDocumentOptions options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

        internal static GameObject ReadPrefab(string name, byte[] data, Action<Object> register) {
            using (var doc = JsonDocument.Parse(data, options)) {
                var pending = new List<KeyValuePair<object, JsonElement>>();
                bool wasBuilding = Runtime.building;
                Runtime.building = true;
                try {
                    var root = BuildNode(doc.RootElement, null, pending);
                    root.name = name;
                    register(root);
                    var ctx = new Context { root = root, asset = name };
                    foreach (var p in pending) ApplyMembers(p.Key, p.Value, ctx);
                    return root;
                } finally {
                    Runtime.building = wasBuilding;
                }
            }
        }

        internal static ScriptableObject ReadScriptableObject(string name, byte[] data, Action<Object> register) {
            using (var doc = JsonDocument.Parse(data, options)) {
                var typeName = doc.RootElement.GetProperty("type").GetString();
                var type = Serialization.FindType(typeName);
                if (type == null) throw new Exception("Asset " + name + ": unknown type " + typeName);
                var so = (ScriptableObject)Activator.CreateInstance(type, true);
                so.name = name;
                register(so);
                JsonElement fields;
                if (doc.RootElement.TryGetProperty("fields", out fields))
                    ApplyMembers(so, fields, new Context { asset = name });
                return so;
            }
        }

        static GameObject BuildNode(JsonElement node, Transform parent, List<KeyValuePair<object, JsonElement>> pending) {
            JsonElement v;
            var go = new GameObject(node.TryGetProperty("name", out v) ? v.GetString() : "GameObject");
            if (node.TryGetProperty("tag", out v)) go.tag = v.GetString();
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
                    var comp = go.AddComponent(type);
                    JsonElement e;
                    if (c.TryGetProperty("enabled", out e) && !e.GetBoolean()) ((Behaviour)comp).enabledFlag = false;
                    if (c.TryGetProperty("fields", out e)) pending.Add(new KeyValuePair<object, JsonElement>(comp, e));
                }
            }
            if (node.TryGetProperty("children", out v))
                foreach (var child in v.EnumerateArray()) BuildNode(child, t, pending);
            return go;
        }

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
                throw new Exception(ctx.asset + ": " + type.Name + " has no serialized field or public property " + p.Name);
            }
        }

        static readonly string[] xyz = { "x", "y", "z" }, rgba = { "r", "g", "b", "a" };

        internal static object Value(JsonElement v, Type type, Context ctx) {
            if (type == typeof(string)) return v.GetString();
            if (type == typeof(bool)) return v.GetBoolean();
            if (type.IsEnum) return Enum.Parse(type, v.GetString());
            if (type.IsPrimitive) return Convert.ChangeType(v.GetDouble(), type, CultureInfo.InvariantCulture);
            if (typeof(Object).IsAssignableFrom(type)) return Reference(v, type, ctx);
            var element = Serialization.ElementType(type);
            if (element != null)
                return Serialization.Collection(type, element, v.EnumerateArray().Select(e => Value(e, element, ctx)).ToList());
            if (v.ValueKind == JsonValueKind.Array) {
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
            // A [Serializable] class: its members by name.
            var obj = Serialization.Create(type);
            ApplyMembers(obj, v, ctx);
            return obj;
        }

        static Object Reference(JsonElement v, Type type, Context ctx) {
            JsonElement e;
            if (v.TryGetProperty("ref", out e)) {
                if (ctx.root == null) throw new Exception("A {\"ref\"} is only valid inside a prefab");
                var path = e.GetString();
                var t = path == "" ? ctx.root.transform : ctx.root.transform.Find(path);
                if (t == null) throw new Exception(ctx.asset + ": no object at " + path);
                var want = type;
                JsonElement tn;
                if (v.TryGetProperty("type", out tn)) want = Serialization.FindType(tn.GetString()) ?? throw new Exception(ctx.asset + ": unknown type " + tn.GetString());
                if (want == typeof(GameObject)) return t.gameObject;
                var comp = t.gameObject.GetComponent(want);
                if (comp == null) throw new Exception(ctx.asset + ": no " + want.Name + " at " + path);
                return comp;
            }
            if (v.TryGetProperty("asset", out e)) {
                var path = e.GetString();
                var found = Resources.Store.Load(path, type);
                if (found == null && type == typeof(AudioClip)) found = new AudioClip { name = path };
                if (found == null) throw new Exception(ctx.asset + ": no asset " + path + " of type " + type.Name);
                return found;
            }
            throw new Exception("A reference is {\"ref\": path} or {\"asset\": path}, not " + v.GetRawText());
        }
    }
}
