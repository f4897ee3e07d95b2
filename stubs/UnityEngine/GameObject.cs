// Stand-in for the Unity engine: GameObject, Component, Behaviour and MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public sealed class GameObject : Object {
    internal readonly List<Component> components = new();
    internal readonly RectTransform m_Transform;
    internal bool m_Active = true, keep, isAsset;

    public GameObject() : this("New Game Object", false) { }
    public GameObject(string name) : this(name, false) { }
    // All the components are added before their Awake runs.
    public GameObject(string name, params Type[] components) : this(name, false) {
        foreach (var t in components) AddComponentCore(t);
        Engine.Activate(this);
    }
    internal GameObject(string name, bool asset) {
        m_Name = name;
        isAsset = asset;
        // Every object gets a RectTransform in this stub. In Unity, only UI objects have one, and
        // other objects have a plain Transform.
        m_Transform = new RectTransform();
        m_Transform.Attach(this);
        if (!asset) Engine.objects.Add(this);
    }

    public Transform transform => m_Transform;
    public GameObject gameObject => this;
    /// <summary>
    /// Any string is accepted as a tag in this stub. Unity throws when the tag is not defined in
    /// the project's tag list.
    /// </summary>
    public string tag { get; set; } = "Untagged";
    public bool activeSelf => m_Active;
    public bool activeInHierarchy => m_Active && (m_Transform.m_Parent == null || m_Transform.m_Parent.m_GameObject.activeInHierarchy);
    public void SetActive(bool value) {
        if (m_Active == value) return;
        bool was = activeInHierarchy;
        m_Active = value;
        Engine.HierarchyChanged(this, was);
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public Component AddComponent(Type type) {
        var c = AddComponentCore(type);
        Engine.Activate(this);
        return c;
    }
    /// <summary>
    /// This stub ignores component attributes such as RequireComponent and
    /// DisallowMultipleComponent. Unity adds the required components and refuses a second
    /// disallowed one.
    /// </summary>
    internal Component AddComponentCore(Type type) {
        if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract) throw new ArgumentException("AddComponent: " + type + " is not a concrete Component");
        if (typeof(Transform).IsAssignableFrom(type)) return m_Transform;
        var c = (Component)Activator.CreateInstance(type, true);
        c.Attach(this);
        return c;
    }

    public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
    public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
    public T[] GetComponents<T>() => Collect<T>(false, false, false);
    public T GetComponentInChildren<T>(bool includeInactive = false) { var a = Collect<T>(true, includeInactive, true); return a.Length > 0 ? a[0] : default(T); }
    T[] Collect<T>(bool children, bool includeInactive, bool first) {
        var list = new List<T>();
        var todo = new List<GameObject> { this };
        for (int i = 0; i < todo.Count && !(first && list.Count > 0); i++) {
            var g = todo[i];
            if (children && !includeInactive && !g.activeInHierarchy) continue;
            foreach (var c in g.components) if (c is T t) list.Add(t);
            if (children) todo.InsertRange(i + 1, g.m_Transform.children.ConvertAll(ch => ch.m_GameObject)); // depth first
        }
        return list.ToArray();
    }
}

public class Component : Object {
    internal GameObject m_GameObject;
    internal bool awoken;

    // `new` gives a detached component: its fields and methods work, and it compares equal to null.
    public Component() { }

    internal void Attach(GameObject g) {
        m_GameObject = g;
        g.components.Add(this);
        if (!g.isAsset) Engine.components.Add(this);
    }
    internal override bool Alive => !destroyed && (object)m_GameObject != null;
    internal override string GetName() => (object)m_GameObject != null ? m_GameObject.name : m_Name;
    internal override void SetName(string value) { if ((object)m_GameObject != null) m_GameObject.name = value; else m_Name = value; }

    public GameObject gameObject => m_GameObject;
    public Transform transform => m_GameObject?.m_Transform;
    public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
    public T GetComponent<T>() => m_GameObject.GetComponent<T>();
    public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
    public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
    public T GetComponentInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentInChildren<T>(includeInactive);
}

public class Behaviour : Component {
    internal bool m_Enabled = true, enabledNotified, started;
    // As in Unity, switching a destroyed one throws.
    public bool enabled { get => m_Enabled; set {
        if (destroyed) throw new NullReferenceException("The object of type " + GetType().Name + " has been destroyed but you are still trying to access it.");
        if (m_Enabled != value) { m_Enabled = value; Engine.EnabledChanged(this); } } }
    public bool isActiveAndEnabled => m_Enabled && Alive && !m_GameObject.isAsset && m_GameObject.activeInHierarchy;
}

public class MonoBehaviour : Behaviour {
    public MonoBehaviour() { }

    public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    // Finds the IEnumerator method by name, private ones too.
    public Coroutine StartCoroutine(string methodName, object value = null) {
        var args = value == null ? new object[0] : new[] { value };
        var m = Engine.FindMethod(GetType(), methodName, args.Length);
        if (m != null && typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, args));
        Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
        return null;
    }
}
