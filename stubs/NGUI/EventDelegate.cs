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

        public object value {
            get { return literal; }
        }
    }

    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;
    [SerializeField] Parameter[] mParameters;

    Callback mCallback;

    public EventDelegate() { }
    public EventDelegate(Callback call) { Set(call); }

    public MonoBehaviour target {
        get { return mTarget; }
        set { mTarget = value; mCallback = null; }
    }

    public string methodName {
        get { return mMethodName; }
        set { mMethodName = value; mCallback = null; }
    }

    /// <summary>One parameter a parameter of the target's method (made on first read).</summary>
    public Parameter[] parameters {
        get {
            if (mParameters == null) {
                MethodInfo m = FindMethod();
                int count = m != null ? m.GetParameters().Length : 0;
                mParameters = new Parameter[count];
                for (int i = 0; i < count; i++) mParameters[i] = new Parameter();
            }
            return mParameters;
        }
        set { mParameters = value; }
    }

    public void Set(Callback call) {
        mCallback = call;
        mTarget = call != null ? call.Target as MonoBehaviour : null;
        mMethodName = call != null ? call.Method.Name : null;
        mParameters = null;
    }

    MethodInfo FindMethod() {
        if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return null;
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type t = mTarget.GetType(); t != null; t = t.BaseType) {
            foreach (MethodInfo m in t.GetMethods(flags)) {
                if (m.Name == mMethodName) return m;
            }
        }
        return null;
    }

    /// <summary>Runs the call; false when there is nothing to run (no callback, or the target is gone).</summary>
    public bool Execute() {
        if (mCallback != null) {
            mCallback();
            return true;
        }
        MethodInfo method = FindMethod();
        if (method == null) return false;
        ParameterInfo[] infos = method.GetParameters();
        object[] args = new object[infos.Length];
        Parameter[] ps = parameters;
        for (int i = 0; i < infos.Length; i++) {
            object v = i < ps.Length && ps[i] != null ? ps[i].value : null;
            Type type = infos[i].ParameterType;
            if (v != null && !type.IsInstanceOfType(v)) {
                v = type.IsEnum ? Enum.Parse(type, v.ToString()) : Convert.ChangeType(v, type, System.Globalization.CultureInfo.InvariantCulture);
            }
            args[i] = v;
        }
        method.Invoke(mTarget, args);
        return true;
    }

    bool Matches(Callback call) {
        if (mCallback != null) return mCallback.Equals(call);
        return call != null && ReferenceEquals(mTarget, call.Target) && mMethodName == call.Method.Name;
    }

    /// <summary>Runs each delegate of the list in order.</summary>
    public static void Execute(List<EventDelegate> list) {
        if (list == null) return;
        for (int i = 0; i < list.Count; ) {
            EventDelegate del = list[i];
            if (del != null) {
                del.Execute();
                if (i >= list.Count) break;
                if (list[i] != del) continue;
            }
            ++i;
        }
    }

    /// <summary>Adds the callback unless the list already has it.</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback) {
        if (list == null) return null;
        foreach (EventDelegate del in list) {
            if (del != null && del.Matches(callback)) return del;
        }
        var ed = new EventDelegate(callback);
        list.Add(ed);
        return ed;
    }

    public static bool Remove(List<EventDelegate> list, Callback callback) {
        if (list == null) return false;
        for (int i = 0; i < list.Count; i++) {
            if (list[i] != null && list[i].Matches(callback)) {
                list.RemoveAt(i);
                return true;
            }
        }
        return false;
    }
}
