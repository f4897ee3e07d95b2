// Stand-in for the Unity engine: Transform and RectTransform (hierarchy and positions; no matrices, no layout).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component, IEnumerable {
    internal Transform m_Parent;
    internal readonly List<Transform> children = new();
    internal Vector3 m_LocalPosition, m_LocalScale = Vector3.one;
    internal Quaternion m_LocalRotation = Quaternion.identity;

    internal Transform() { }

    // World position = parent's world position + localPosition (scale and rotation are not applied).
    public Vector3 position {
        get => m_Parent == null ? m_LocalPosition : m_Parent.position + m_LocalPosition;
        set => m_LocalPosition = m_Parent == null ? value : value - m_Parent.position;
    }
    public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
    public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
    public Quaternion rotation {
        get => m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
        set => m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
    }
    /// <summary>
    /// Only the local-space form: as with Unity's Rotate(eulers) in Space.Self, the turn is applied
    /// after the current local rotation; the Space and axis-angle overloads are absent.
    /// </summary>
    public void Rotate(Vector3 eulers) => m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulers);

    public Transform parent { get => m_Parent; set => SetParent(value, true); }
    public Transform root => m_Parent == null ? this : m_Parent.root;
    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];
    public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

    // A direct child by name, or a descendant by an "a/b" path; null when missing. Inactive ones count.
    public Transform Find(string n) {
        var cur = this;
        foreach (var part in n.Split('/'))
            if (part.Length > 0 && (cur = cur.children.Find(ch => ch.m_GameObject.m_Name == part)) == null) return null;
        return cur;
    }

    public void SetParent(Transform p) => SetParent(p, true);
    public void SetParent(Transform p, bool worldPositionStays) {
        for (var t = p; t != null; t = t.m_Parent)
            if (ReferenceEquals(t, this)) { Debug.LogError("SetParent: a transform can't be its own ancestor"); return; }
        var g = m_GameObject;
        bool was = g.activeInHierarchy, wasKept = root.m_GameObject.keep;
        Vector3 wp = position;
        Quaternion wr = rotation;
        SetParentCore(p);
        if (p == null && wasKept) g.keep = true; // stays among the objects kept across scene loads, as in Unity
        if (worldPositionStays) { position = wp; rotation = wr; }
        Engine.HierarchyChanged(g, was);
    }
    internal void SetParentCore(Transform p) {
        m_Parent?.children.Remove(this);
        m_Parent = p;
        p?.children.Add(this);
    }

    internal virtual void CopyFrom(Transform t) { m_LocalPosition = t.m_LocalPosition; m_LocalRotation = t.m_LocalRotation; m_LocalScale = t.m_LocalScale; }
}

public class RectTransform : Transform {
    internal RectTransform() { }
    public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
    internal override void CopyFrom(Transform t) { base.CopyFrom(t); sizeDelta = ((RectTransform)t).sizeDelta; }
}
