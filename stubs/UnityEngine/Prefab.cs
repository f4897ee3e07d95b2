// Stand-in for the Unity engine: Instantiate's deep copy, and prefab trees read from JSON (Resources, asset bundles).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine;

internal static class Prefab {
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    // ---- Instantiate: copy the tree, then the serialized fields (references into the tree go to the copies), place, Awake ----
    internal static Object Instantiate(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot) {
        if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
        var src = original as GameObject ?? (original as Component)?.m_GameObject;
        // Any other object becomes a shallow MemberwiseClone of every field, non-serialized ones
        // included, whereas Unity builds the copy from serialized fields only; references in this
        // copy still point at the original's objects.
        if ((object)src == null) { var copy = original.CloneRaw(); copy.m_Name = original.name + "(Clone)"; return copy; }
        var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
        var pairs = new List<KeyValuePair<Component, Component>>();
        var root = CloneTree(src, map, pairs);
        root.m_Name = src.m_Name + "(Clone)";
        foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
        var t = root.m_Transform;
        if ((object)parent != null) t.SetParentCore(parent);
        if (pos.HasValue) { t.position = pos.Value; t.rotation = rot.Value; }
        else if ((object)parent == null || worldStays) { t.position = src.m_Transform.position; t.rotation = src.m_Transform.rotation; }
        Engine.Activate(root);
        return original is GameObject ? root : map[original];
    }

    static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs) {
        var g = new GameObject(src.m_Name, false) { m_Active = src.m_Active, tag = src.tag };
        map[src] = g;
        map[src.m_Transform] = g.m_Transform;
        g.m_Transform.CopyFrom(src.m_Transform);
        foreach (var c in src.components) {
            if (c is Transform) continue;
            var d = (Component)Activator.CreateInstance(c.GetType(), true); // field initializers run
            if (c is Behaviour b) ((Behaviour)d).m_Enabled = b.m_Enabled;
            d.Attach(g);
            map[c] = d;
            pairs.Add(new KeyValuePair<Component, Component>(c, d));
        }
        foreach (var ch in src.m_Transform.children) CloneTree(ch.m_GameObject, map, pairs).m_Transform.SetParentCore(g.m_Transform);
        return g;
    }

    // What Unity serializes: public or [SerializeField] fields (base classes too), of types it can serialize (the game's
    // are values, strings, engine objects, and one-dimensional arrays and Lists of these). Other fields (Dictionary,
    // delegates, plain classes) keep the copy's own initial value.
    static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map) {
        for (var t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
            foreach (var f in t.GetFields(Fields))
                if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType))
                    f.SetValue(dst, CopyValue(f.GetValue(src), map));
    }
    static bool Serializable(Type t) {
        // Any struct passes here, while Unity serializes a custom struct only when it carries
        // [Serializable]; a List of Lists also passes, which Unity does not serialize.
        if (t.IsPrimitive || t.IsEnum || t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
        if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType());
        return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
    }
    static object CopyValue(object v, Dictionary<Object, Object> map) {
        switch (v) {
            case Object o: return map.TryGetValue(o, out var m) ? m : o;
            case Array a:
                var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                return arr;
            case IList l when v.GetType().IsGenericType:
                var list = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in l) list.Add(CopyValue(e, map));
                return list;
        }
        return v; // null, a string or a value
    }

    // ---- prefab trees from JSON ----
    internal static JsonElement Parse(byte[] bytes) {
        using (var d = JsonDocument.Parse(bytes, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
            return d.RootElement.Clone();
    }

    // An asset tree (never in the scene, no messages). `made` sees the root before fields are set, so a prefab may refer to itself.
    internal static GameObject Build(JsonElement node, string name, string source, Action<GameObject> made) {
        var fixups = new List<KeyValuePair<Component, JsonElement>>();
        var root = BuildNode(node, name, null, fixups, source);
        made(root);
        foreach (var f in fixups)
            foreach (var p in f.Value.EnumerateObject()) SetMember(f.Key, p.Name, p.Value, root, source);
        return root;
    }
    static GameObject BuildNode(JsonElement node, string name, GameObject parent, List<KeyValuePair<Component, JsonElement>> fixups, string source) {
        var g = new GameObject(node.TryGetProperty("name", out var n) ? n.GetString() : name, true);
        if (node.TryGetProperty("active", out var a)) g.m_Active = a.GetBoolean();
        if ((object)parent != null) g.m_Transform.SetParentCore(parent.m_Transform);
        if (node.TryGetProperty("components", out var comps))
            foreach (var c in comps.EnumerateObject()) {
                var type = ComponentType(c.Name) ?? throw new InvalidDataException(source + ": unknown component type '" + c.Name + "'");
                fixups.Add(new KeyValuePair<Component, JsonElement>(g.AddComponentCore(type), c.Value));
            }
        if (node.TryGetProperty("children", out var children))
            foreach (var ch in children.EnumerateArray()) BuildNode(ch, "GameObject", g, fixups, source);
        return g;
    }

    // A field by its C# name (private and base-class ones too); prefab data names fields only.
    static void SetMember(object target, string name, JsonElement v, GameObject root, string source) {
        var f = FindField(target.GetType(), name);
        if (f != null) f.SetValue(target, FromJson(v, f.FieldType, root, source));
        else throw new InvalidDataException(source + ": " + target.GetType().Name + " has no field '" + name + "'");
    }
    internal static FieldInfo FindField(Type type, string name) {
        for (var t = type; t != null; t = t.BaseType)
            if (t.GetField(name, Fields) is FieldInfo f && !f.IsStatic) return f;
        return null;
    }

    static object FromJson(JsonElement v, Type t, GameObject root, string source) {
        var kind = v.ValueKind;
        if (kind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
        if (t == typeof(string)) return kind == JsonValueKind.String ? v.GetString() : v.GetRawText();
        if (t.IsEnum) return kind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt64());
        if (t == typeof(bool)) return kind == JsonValueKind.String ? bool.Parse(v.GetString()) : v.GetBoolean();
        if (t.IsPrimitive)
            return Convert.ChangeType(kind == JsonValueKind.String ? v.GetString() : v.TryGetInt64(out var l) ? l : (object)v.GetDouble(), t, CultureInfo.InvariantCulture);
        if (typeof(Object).IsAssignableFrom(t)) return Resolve(v.GetString(), t, root, source);
        var et = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
        if (et == null || kind != JsonValueKind.Array) throw new InvalidDataException(source + ": can't read " + v.GetRawText() + " as " + t.Name);
        var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
        foreach (var e in v.EnumerateArray()) list.Add(FromJson(e, et, root, source));
        if (!t.IsArray) return list;
        var arr = Array.CreateInstance(et, list.Count);
        list.CopyTo(arr, 0);
        return arr;
    }

    // "#a/b": an object of this tree ("#" the root); "@Name": the prefab Resources/Name; any other string names a placeholder asset.
    static Object Resolve(string s, Type t, GameObject root, string source) {
        GameObject g;
        if (s.StartsWith("#"))
            g = (s.Length == 1 ? root.m_Transform : root.m_Transform.Find(s.Substring(1)))?.m_GameObject ?? throw new InvalidDataException(source + ": no object at '" + s + "'");
        else if (s.StartsWith("@"))
            g = Resources.LoadPrefab(s.Substring(1)) ?? throw new InvalidDataException(source + ": no prefab Resources/" + s.Substring(1) + ".json");
        else return Placeholder(t, s) ?? throw new InvalidDataException(source + ": can't make a " + t.Name + " named '" + s + "'");
        return t.IsAssignableFrom(typeof(GameObject)) ? g : g.GetComponent(t) ?? throw new InvalidDataException(source + ": '" + s + "' has no " + t.Name);
    }

    // A blank named Sprite or AudioClip: one object per type and name.
    static readonly Dictionary<(Type, string), Object> placeholders = new();
    internal static void ClearCaches() => placeholders.Clear();
    internal static Object Placeholder(Type t, string name) {
        t = t == typeof(Object) ? typeof(Sprite) : t;
        if (placeholders.TryGetValue((t, name), out var o)) return o;
        // Only these two types get placeholders; for any other Object type this gives null, and
        // Resolve then throws InvalidDataException.
        o = t == typeof(Sprite) ? Sprite.Create(name) : t == typeof(AudioClip) ? AudioClip.Create(name) : null;
        return (object)o == null ? null : placeholders[(t, name)] = o;
    }

    // Component types by class name ("Outer.Inner" when nested), the game's before the engine's.
    static Dictionary<string, Type> types;
    static Type ComponentType(string name) {
        if (types == null || !types.ContainsKey(name)) LoadTypes();
        return types.TryGetValue(name, out var t) ? t : null;
    }
    static void LoadTypes() {
        foreach (var n in new[] { "Game", "Plugins" }) try { Assembly.Load(new AssemblyName(n)); } catch { }
        types = new Dictionary<string, Type>();
        foreach (var asm in AppDomain.CurrentDomain.GetAssemblies()) {
            Type[] all;
            try { all = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types; } catch { continue; }
            foreach (var t in all) {
                if (t == null || !typeof(Component).IsAssignableFrom(t)) continue;
                var key = t.Name;
                for (var d = t.DeclaringType; d != null; d = d.DeclaringType) key = d.Name + "." + key;
                if (!types.TryGetValue(key, out var old) || old.Assembly == typeof(Object).Assembly) types[key] = t;
            }
        }
    }
}
