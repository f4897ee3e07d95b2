// Stand-in for the Unity engine: UnityEngine.Object (destroyed objects compare equal to null, Destroy, Instantiate, Find).
using System;

namespace UnityEngine;

public class Object {
    static int nextId;
    internal int id = ++nextId;
    internal string m_Name;
    internal bool destroyed;

    public string name { get => GetName(); set => SetName(value); }
    internal virtual string GetName() => m_Name;
    internal virtual void SetName(string value) => m_Name = value;
    internal virtual bool Alive => !destroyed;
    internal Object CloneRaw() { var o = (Object)MemberwiseClone(); o.id = ++nextId; return o; }

    public override int GetHashCode() => id;
    public override bool Equals(object other) => other is Object o ? this == o : other == null && !Alive;
    public override string ToString() => (name ?? "null") + " (" + GetType().FullName + ")";

    static bool IsNull(Object o) => (object)o == null || !o.Alive;
    public static bool operator ==(Object a, Object b) { bool an = IsNull(a), bn = IsNull(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => !IsNull(o);

    // Takes effect at the end of the frame.
    public static void Destroy(Object obj) => Engine.Destroy(obj);
    // Marks the object; an object is kept across scene loads when its root is marked.
    public static void DontDestroyOnLoad(Object target) {
        var g = target as GameObject ?? (target as Component)?.m_GameObject;
        // Unity warns when the target is not a root object or a component on one; this stub marks
        // it without a warning.
        if ((object)g != null && !g.isAsset) g.keep = true;
    }

    public static T Instantiate<T>(T original) where T : Object => (T)Prefab.Instantiate(original, null, true, null, null);
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Prefab.Instantiate(original, null, true, position, rotation);
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Prefab.Instantiate(original, parent, true, position, rotation);
    public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Prefab.Instantiate(original, parent, false, null, null);

    public static T FindObjectOfType<T>() where T : Object => (T)Engine.Find(typeof(T));
}
