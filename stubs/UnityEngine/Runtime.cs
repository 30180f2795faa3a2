// Stand-in for Unity's player loop (engine not rebuilt): the live objects of the scene, their messages
// (Awake, OnEnable, Start, Update, OnDisable, OnDestroy) and the destroys at the end of a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    internal static class Runtime {
        internal static bool building;   // objects made now are not in the scene yet (prefab loads, clones)
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> pendingDestroys = new List<Object>();

        internal static void Register(GameObject go) {
            go.live = true;
            objects.Add(go);
            RefreshActivation(go);
        }

        // A cloned hierarchy joins the scene: its objects are activated from its root.
        internal static void RegisterTree(List<GameObject> tree) {
            foreach (var go in tree) { go.live = true; objects.Add(go); }
            RefreshActivation(tree[0]);
        }

        internal static List<GameObject> LiveObjects() {
            return objects.Where(go => !go.destroyed).ToList();
        }

        internal static IEnumerable<GameObject> Hierarchy(GameObject go) {
            yield return go;
            foreach (var child in go.transform.children.ToArray())
                foreach (var g in Hierarchy(child.gameObject)) yield return g;
        }

        internal static string PathOf(GameObject go) {
            var p = go.transform.parent;
            return p == null ? go.name : PathOf(p.gameObject) + "/" + go.name;
        }

        // Activation -------------------------------------------------------------------------------
        internal static void RefreshActivation(GameObject go) {
            if (!go.live || go.destroyed) return;
            bool now = go.activeInHierarchy;
            if (now != go.activeState) {
                go.activeState = now;
                foreach (var c in go.components.ToArray()) {
                    if (go.activeState != now) break;
                    var b = c as Behaviour;
                    if (b == null || b.destroyed) continue;
                    if (now) Activate(b); else Deactivate(b);
                }
                if (!now) foreach (var c in go.components.OfType<MonoBehaviour>().ToArray()) Coroutines.Stop(c, r => true);
            }
            foreach (var child in go.transform.children.ToArray()) RefreshActivation(child.gameObject);
        }

        static void Activate(Behaviour b) {
            bool script = b is MonoBehaviour;
            if (!b.awakened) {
                b.awakened = true;
                if (script) Messages.Call(b, "Awake");
            }
            if (b.enabledFlag && !b.enableCalled && b.gameObject.activeState && !b.destroyed) {
                b.enableCalled = true;
                if (script) Messages.Call(b, "OnEnable"); else b.EngineEnabled();
            }
        }

        static void Deactivate(Behaviour b) {
            if (!b.enableCalled) return;
            b.enableCalled = false;
            if (b is MonoBehaviour) Messages.Call(b, "OnDisable"); else b.EngineDisabled();
        }

        internal static void ComponentAdded(Component c) {
            var b = c as Behaviour;
            if (b != null && c.gameObject.live && c.gameObject.activeState) Activate(b);
        }

        internal static void EnabledChanged(Behaviour b) {
            if (!b.awakened || !b.gameObject.live || !b.gameObject.activeState || b.destroyed) return;
            if (b.enabledFlag) Activate(b); else Deactivate(b);
        }

        // Frame ------------------------------------------------------------------------------------
        static List<MonoBehaviour> Running() {
            var list = new List<MonoBehaviour>();
            foreach (var go in LiveObjects())
                if (go.activeState)
                    foreach (var c in go.components)
                        if (c is MonoBehaviour mb && mb.enableCalled && !mb.destroyed) list.Add(mb);
            return list;
        }

        static void StartIfNeeded(MonoBehaviour mb) {
            if (mb.started || !mb.enableCalled || mb.destroyed) return;
            mb.started = true;
            var result = Messages.Call(mb, "Start");
            if (result is System.Collections.IEnumerator routine) Coroutines.Start(mb, routine, null);
        }

        internal static void StartPending() {
            foreach (var mb in Running()) StartIfNeeded(mb);
        }

        internal static void Frame() {
            StartPending();
            foreach (var mb in Running()) {
                if (!mb.enableCalled || mb.destroyed) continue;
                StartIfNeeded(mb);
                // Only Update is sent here each frame. Unity also sends FixedUpdate, and it sends
                // LateUpdate once every Update has run; this loop calls neither.
                Messages.Call(mb, "Update");
            }
            Coroutines.Tick();
            ProcessDestroys();
        }

        internal static void Broadcast(string message, object arg) {
            foreach (var mb in Running()) Messages.Call(mb, message, arg);
        }

        // SendMessage: every MonoBehaviour of an active object with that method, disabled ones too.
        internal static bool SendMessage(GameObject go, string name, object value) {
            if (!go.activeInHierarchy) return false;
            bool received = false;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray()) {
                if (mb.destroyed) continue;
                var m = Messages.Find(mb.GetType(), name);
                if (m == null) continue;
                received = true;
                Messages.Invoke(mb, m, value);
            }
            return received;
        }

        // Destroy ----------------------------------------------------------------------------------
        internal static void ScheduleDestroy(Object obj) { pendingDestroys.Add(obj); }

        // Destroys made by OnDestroy take effect in the same frame.
        static void ProcessDestroys() {
            while (pendingDestroys.Count > 0) {
                var due = pendingDestroys.ToList();
                pendingDestroys.Clear();
                foreach (var o in due) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj) {
            if (obj.destroyed) return;
            var go = obj as GameObject;
            if (go != null) {
                var all = Hierarchy(go).ToList();
                foreach (var g in all) {
                    foreach (var b in g.components.OfType<Behaviour>().ToArray()) {
                        Deactivate(b);
                        if (b is MonoBehaviour mb) Coroutines.Stop(mb, r => true);
                    }
                    g.activeState = false;
                }
                foreach (var g in all) {
                    foreach (var c in g.components.ToArray()) {
                        if (c is MonoBehaviour mb && mb.awakened && !mb.destroyed) Messages.Call(mb, "OnDestroy");
                        c.destroyed = true;
                    }
                    g.destroyed = true;
                    objects.Remove(g);
                }
                var parent = go.transform.parent;
                if (parent != null) parent.children.Remove(go.transform);
                return;
            }
            var comp = obj as Component;
            if (comp != null) {
                if (comp is Transform) {
                    Debug.LogError("Destroying the transform component is not allowed.");
                    return;
                }
                if (comp is Behaviour b) Deactivate(b);
                if (comp is MonoBehaviour mb) {
                    Coroutines.Stop(mb, r => true);
                    if (mb.awakened) Messages.Call(mb, "OnDestroy");
                }
                comp.destroyed = true;
                comp.gameObject.components.Remove(comp);
                return;
            }
            obj.destroyed = true;
        }

        internal static void Reset() {
            foreach (var go in LiveObjects().Where(g => g.transform.parent == null)) DestroyNow(go);
            objects.Clear();
            pendingDestroys.Clear();
            Coroutines.Clear();
            building = false;
        }
    }

    // Messages found by reflection, private ones of base classes too; an exception is logged.
    internal static class Messages {
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> cache = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        internal static MethodInfo Find(Type type, string name) {
            var key = new KeyValuePair<Type, string>(type, name);
            MethodInfo found;
            if (cache.TryGetValue(key, out found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType) {
                var candidates = t.GetMethods(flags).Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod)
                    .OrderBy(m => m.GetParameters().Length).ToList();
                found = candidates.FirstOrDefault();
            }
            cache[key] = found;
            return found;
        }

        // Calls the message if the object has it; returns the method's result (a Start coroutine).
        internal static object Call(object target, string name, object arg = null) {
            var m = Find(target.GetType(), name);
            if (m == null) return null;
            return Invoke(target, m, arg);
        }

        internal static object Invoke(object target, MethodInfo m, object arg) {
            var ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1) {
                var pt = ps[0].ParameterType;
                args = new[] { arg ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
            }
            try {
                return m.Invoke(target, args);
            } catch (TargetInvocationException e) {
                Debug.LogException(e.InnerException ?? e);
            } catch (ArgumentException e) {
                Debug.LogException(e);
            }
            return null;
        }
    }
}
