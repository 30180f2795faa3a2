// Stand-in for NGUI's EventDelegate (NGUI not rebuilt): a call kept in a list, either a C# callback or
// a method of a target component by name (as prefabs set it), with optional parameters.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate {
    public delegate void Callback();

    /// <summary>A value passed to the method: `literal`, a prefab's plain argument, converted to the
    /// parameter's type.</summary>
    [Serializable]
    public class Parameter {
        public string literal;
    }

    public MonoBehaviour target;
    public string methodName;
    public Parameter[] parameters;

    Callback mCallback;

    public EventDelegate() { }
    public EventDelegate(Callback call) { mCallback = call; }

    MethodInfo FindMethod() {
        if (target == null || string.IsNullOrEmpty(methodName)) return null;
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type t = target.GetType(); t != null; t = t.BaseType) {
            foreach (MethodInfo m in t.GetMethods(flags)) {
                if (m.Name == methodName) return m;
            }
        }
        return null;
    }

    /// <summary>Runs the call; nothing when there is nothing to run (no callback, or the target is gone).</summary>
    public void Execute() {
        if (mCallback != null) {
            mCallback();
            return;
        }
        MethodInfo method = FindMethod();
        if (method == null) return;
        ParameterInfo[] infos = method.GetParameters();
        object[] args = new object[infos.Length];
        for (int i = 0; i < infos.Length; i++) {
            object v = parameters != null && i < parameters.Length && parameters[i] != null ? parameters[i].literal : null;
            Type type = infos[i].ParameterType;
            if (v != null && !type.IsInstanceOfType(v)) {
                v = type.IsEnum ? Enum.Parse(type, v.ToString()) : Convert.ChangeType(v, type, System.Globalization.CultureInfo.InvariantCulture);
            }
            args[i] = v;
        }
        method.Invoke(target, args);
    }

    bool Matches(Callback call) {
        if (mCallback != null) return mCallback.Equals(call);
        return call != null && ReferenceEquals(target, call.Target) && methodName == call.Method.Name;
    }

    /// <summary>Runs each delegate of the list in order.</summary>
    public static void Execute(List<EventDelegate> list) {
        for (int i = 0; i < list.Count; i++) {
            if (list[i] != null) list[i].Execute();
        }
    }

    /// <summary>Adds the callback unless the list already has it.</summary>
    public static void Add(List<EventDelegate> list, Callback callback) {
        foreach (EventDelegate del in list) {
            if (del != null && del.Matches(callback)) return;
        }
        list.Add(new EventDelegate(callback));
    }

    public static void Remove(List<EventDelegate> list, Callback callback) {
        for (int i = 0; i < list.Count; i++) {
            if (list[i] != null && list[i].Matches(callback)) {
                list.RemoveAt(i);
                return;
            }
        }
    }
}
