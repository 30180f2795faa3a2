// Stand-in for Unity's serialization rules (engine not rebuilt): which fields a prefab sets and
// Instantiate copies: public or [SerializeField] instance fields, not [NonSerialized], of serializable
// types (primitives, string, enums, Unity values, Object references, [Serializable] classes and structs,
// arrays and List<> of those), through base classes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
    internal static class Serialization {
        static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();

        internal static FieldInfo[] Fields(Type type) {
            FieldInfo[] result;
            if (cache.TryGetValue(type, out result)) return result;
            var list = new List<FieldInfo>();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                    && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType) {
                foreach (var f in t.GetFields(flags)) {
                    if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!IsSerializable(f.FieldType)) continue;
                    if (list.Any(x => x.Name == f.Name)) continue;
                    list.Add(f);
                }
            }
            result = list.ToArray();
            cache[type] = result;
            return result;
        }

        internal static bool IsSerializable(Type t) {
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableElement(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableElement(t.GetGenericArguments()[0]);
            return IsSerializableElement(t);
        }

        static bool IsSerializableElement(Type t) {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray || t.IsInterface || t.IsAbstract || typeof(Delegate).IsAssignableFrom(t) || t == typeof(object)) return false;
            if (t.IsGenericType) return false;
            if (t.Namespace == "UnityEngine" && t.IsValueType) return true;
            return t.IsSerializable;
        }

        internal static Type ElementType(Type t) {
            if (t.IsArray) return t.GetElementType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
            return null;
        }

        // An array or List<> of type t holding the items.
        internal static object Collection(Type t, Type element, List<object> items) {
            if (t.IsArray) {
                var array = Array.CreateInstance(element, items.Count);
                for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                return array;
            }
            var list = (IList)Activator.CreateInstance(t);
            foreach (var item in items) list.Add(item);
            return list;
        }

        // A [Serializable] class: through its parameterless constructor, else uninitialized.
        internal static object Create(Type type) {
            var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
        }

        // Component and asset types by name, across the loaded assemblies (the Game assembly is not
        // referenced by the stand-in): the full name first, then the short name.
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static Type FindType(string name) {
            Type found;
            if (types.TryGetValue(name, out found)) return found;
            found = Search(name);
            if (found == null) { LoadReferencedAssemblies(); found = Search(name); }
            if (found != null) types[name] = found;
            return found;
        }

        static Type Search(string name) {
            var all = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => {
                try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); }
            }).ToList();
            return all.FirstOrDefault(t => t.FullName == name)
                ?? all.Where(t => t.Name == name).OrderBy(t => typeof(Object).IsAssignableFrom(t) ? 0 : 1).FirstOrDefault();
        }

        // The game's assembly may not be loaded yet when the first prefab is read: load what the loaded
        // assemblies reference (the platform's own assemblies aside).
        static void LoadReferencedAssemblies() {
            var seen = new HashSet<string>(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name));
            var queue = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            while (queue.Count > 0) {
                foreach (var r in queue.Dequeue().GetReferencedAssemblies()) {
                    if (r.Name.StartsWith("System") || r.Name.StartsWith("Microsoft") || r.Name == "netstandard" || r.Name == "mscorlib") continue;
                    if (!seen.Add(r.Name)) continue;
                    try { queue.Enqueue(Assembly.Load(r)); } catch (System.IO.FileNotFoundException) { }
                }
            }
        }
    }
}
