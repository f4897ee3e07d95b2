// Stand-in for the Unity engine: the player loop (messages, coroutines, deferred destroy, scene loads) and Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

internal static class Engine {
    internal static readonly List<GameObject> objects = new();   // scene objects, creation order
    internal static readonly List<Component> components = new();  // their components, creation order
    internal static readonly List<Coroutine> coroutines = new();
    static readonly List<Object> destroyQueue = new();
    internal static readonly Dictionary<string, Action> scenes = new();
    internal static readonly List<string> log = new(), errors = new(), sounds = new(), looping = new();
    internal static readonly List<Exception> exceptions = new();
    internal static string activeScene = "", pendingScene, persistentDataPath;
    internal static bool inFrame, inEndOfFrame, quitRequested;
    internal static float delta = 1f / 60f;
    internal static double time;
    internal static int frameCount, screenWidth = 1080, screenHeight = 1920;

    // ---- messages: the most-derived declaration wins (private too), so a derived class's method hides its base's ----
    static readonly Dictionary<(Type, string, int), MethodInfo> methods = new();
    internal static MethodInfo FindMethod(Type type, string name, int argc) {
        if (methods.TryGetValue((type, name, argc), out var found)) return found;
        for (var t = type; t != null && t != typeof(Object) && found == null; t = t.BaseType)
            found = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argc);
        return methods[(type, name, argc)] = found;
    }

    // Exceptions are logged and the loop goes on, as in Unity. A message returning IEnumerator runs as a coroutine.
    internal static void Send(Component c, string name, params object[] args) {
        var m = FindMethod(c.GetType(), name, args.Length);
        if (m == null) return;
        try { if (m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e); }
        catch (Exception ex) { Report(ex); }
    }
    internal static void Report(Exception ex) {
        exceptions.Add(ex);
        Console.Error.WriteLine(ex);
        Debug.LogException(ex);
    }
    internal static void Broadcast(string name, params object[] args) {
        foreach (var c in components.ToArray())
            if (c.Alive && c.awoken && c.m_GameObject.activeInHierarchy) Send(c, name, args);
    }

    // ---- activation: Awake (once) and OnEnable when active in hierarchy; OnDisable and coroutines stopped when not ----
    internal static void HierarchyChanged(GameObject g, bool was) {
        if (g.isAsset || g.destroyed || was == g.activeInHierarchy) return;
        if (was) Deactivate(g); else ActivateTree(g);
    }
    internal static void Activate(GameObject g) { if (!g.isAsset && !g.destroyed && g.activeInHierarchy) ActivateTree(g); }
    static void ActivateTree(GameObject g) {
        if (!g.m_Active || g.destroyed) return;
        foreach (var c in g.components.ToArray()) {
            if (!g.activeInHierarchy) return;
            if (c.destroyed || !ReferenceEquals(c.m_GameObject, g)) continue;
            if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
            if (c is Behaviour b && b.m_Enabled && !b.enabledNotified && !b.destroyed && g.activeInHierarchy) { b.enabledNotified = true; Send(b, "OnEnable"); }
        }
        foreach (var ch in g.m_Transform.children.ToArray()) ActivateTree(ch.m_GameObject);
    }
    static void Deactivate(GameObject g) {
        foreach (var c in g.components.ToArray()) {
            if (c is Behaviour b && b.enabledNotified) { b.enabledNotified = false; Send(b, "OnDisable"); }
            if (c is MonoBehaviour mb) StopCoroutines(mb);
        }
        foreach (var ch in g.m_Transform.children.ToArray()) Deactivate(ch.m_GameObject);
    }
    internal static void EnabledChanged(Behaviour b) {
        if (!b.Alive || b.m_GameObject.isAsset || !b.awoken || !b.m_GameObject.activeInHierarchy || b.m_Enabled == b.enabledNotified) return;
        b.enabledNotified = b.m_Enabled;
        Send(b, b.m_Enabled ? "OnEnable" : "OnDisable");
    }

    // FindObjectOfType: the first enabled one on an active object of the scene (kept ones included), never a prefab asset.
    internal static Object Find(Type type) {
        foreach (var o in components)
            if (!o.destroyed && type.IsInstanceOfType(o) && o.m_GameObject.activeInHierarchy && !(o is Behaviour b && !b.m_Enabled)) return o;
        return null;
    }

    // ---- destroy ----
    internal static void Destroy(Object obj) {
        if ((object)obj == null || obj.destroyed) return;
        var g = obj as GameObject ?? (obj as Component)?.m_GameObject;
        if ((object)g != null && g.isAsset) Debug.LogError("Destroying assets is not permitted to avoid data loss.");
        else if (obj is Transform) Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
        else destroyQueue.Add(obj);
    }
    internal static void DestroyNow(Object obj, bool messages) {
        if ((object)obj == null || obj.destroyed) return;
        if (obj is GameObject g) {
            if (messages && g.activeInHierarchy) Deactivate(g);
            DestroyTree(g, messages);
            g.m_Transform.m_Parent?.children.Remove(g.m_Transform);
        }
        else if (obj is Component c && (object)c.m_GameObject != null) {
            if (c is Transform) return;
            if (messages && c is Behaviour b && b.enabledNotified) { b.enabledNotified = false; Send(b, "OnDisable"); }
            if (messages && c.awoken) Send(c, "OnDestroy");
            Kill(c);
            c.m_GameObject.components.Remove(c);
        }
        else obj.destroyed = true;
    }
    static void DestroyTree(GameObject g, bool messages) {
        foreach (var ch in g.m_Transform.children.ToArray()) DestroyTree(ch.m_GameObject, messages);
        foreach (var c in g.components.ToArray()) {
            if (messages && c.awoken && !c.destroyed) Send(c, "OnDestroy");
            Kill(c);
        }
        g.destroyed = true;
    }
    static void Kill(Component c) {
        if (c is MonoBehaviour mb) StopCoroutines(mb);
        c.destroyed = true;
    }

    // ---- scenes ----
    internal static void LoadScene(string name) { if (inFrame) pendingScene = name; else LoadSceneNow(name); }
    static void LoadSceneNow(string name) {
        foreach (var g in objects.ToArray())
            if (!g.destroyed && g.m_Transform.m_Parent == null && !g.keep) DestroyNow(g, true);
        Compact();
        activeScene = name;
        if (scenes.TryGetValue(name, out var builder)) builder();
    }
    static void Compact() {
        objects.RemoveAll(g => g.destroyed);
        components.RemoveAll(c => c.destroyed);
        coroutines.RemoveAll(co => co.done);
    }

    // Drops every object without messages (host reset, app restart).
    internal static void Clear() {
        foreach (var g in objects) g.destroyed = true;
        foreach (var c in components) c.destroyed = true;
        objects.Clear(); components.Clear(); coroutines.Clear(); destroyQueue.Clear(); looping.Clear();
        pendingScene = null; activeScene = "";
        inFrame = inEndOfFrame = quitRequested = false;
        time = 0; frameCount = 0;
        Input.Clear();
        Debug.unityLogger.logEnabled = true;
        GUI.color = Color.white;
        PlayerPrefs.Drop();
    }

    // ---- one frame ----
    internal static void Frame() {
        if (inFrame) throw new InvalidOperationException("Host.Frame called from inside a frame");
        inFrame = true;
        try {
            Input.BeginFrame();
            var snapshot = components.ToArray(); // components made during this frame start next frame
            foreach (var c in snapshot)
                if (c is Behaviour b && Runnable(b) && !b.started) { b.started = true; Send(b, "Start"); }
            foreach (var c in snapshot) if (c is Behaviour b && b.started && Runnable(b)) Send(b, "Update");
            RunCoroutines(false);
            foreach (var c in snapshot) if (c is Behaviour b && b.started && Runnable(b)) Send(b, "OnGUI");
            inEndOfFrame = true;
            RunCoroutines(true);
            var due = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (var o in due) DestroyNow(o, true);
            if (pendingScene != null) { var s = pendingScene; pendingScene = null; LoadSceneNow(s); }
            Compact();
        }
        finally {
            inFrame = inEndOfFrame = false;
            Input.EndFrame();
            frameCount++;
            time += delta;
        }
    }
    static bool Runnable(Behaviour b) => !b.destroyed && b.m_Enabled && b.awoken && b.m_GameObject.activeInHierarchy;

    // ---- coroutines: the first step runs inside StartCoroutine ----
    internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
        if (routine == null || !owner.Alive || owner.m_GameObject.isAsset || !owner.m_GameObject.activeInHierarchy) {
            Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
            return null;
        }
        var co = new Coroutine { owner = owner };
        co.stack.Push(routine);
        coroutines.Add(co);
        Advance(co);
        return co;
    }
    internal static void StopCoroutines(MonoBehaviour owner) {
        foreach (var co in coroutines)
            if (!co.done && ReferenceEquals(co.owner, owner)) { co.done = true; co.stack.Clear(); }
    }

    // Runs to the next yield. A yielded IEnumerator (such as a custom step object) runs nested: one MoveNext a frame until it ends.
    static void Advance(Coroutine co) {
        while (!co.done) {
            if (co.stack.Count == 0) { co.done = true; return; }
            var top = co.stack.Peek();
            bool more;
            try { more = top.MoveNext(); }
            catch (Exception ex) { co.done = true; co.stack.Clear(); Report(ex); return; }
            if (!more) { co.stack.Pop(); continue; }
            var y = top.Current;
            if (y is IEnumerator sub && !(y is CustomYieldInstruction)) { co.stack.Push(sub); continue; }
            co.wait = y;
            co.readyFrame = y is WaitForEndOfFrame ? (inEndOfFrame ? frameCount + 1 : frameCount) : (inFrame ? frameCount + 1 : frameCount);
            if (y is WaitForSeconds w) co.resumeAt = time + w.seconds;
            return;
        }
    }
    static void RunCoroutines(bool endOfFrame) {
        foreach (var co in coroutines.ToArray()) {
            if (co.done) continue;
            if (!co.owner.Alive || !co.owner.m_GameObject.activeInHierarchy) { co.done = true; continue; }
            if (co.wait is WaitForEndOfFrame != endOfFrame || frameCount < co.readyFrame) continue;
            bool ready = co.wait is WaitForSeconds ? time + 1e-6 >= co.resumeAt
                : co.wait is Coroutine c ? c.done
                : co.wait is CustomYieldInstruction cy ? !cy.keepWaiting : true;
            if (ready) Advance(co);
        }
    }
}

public class YieldInstruction { }

public sealed class Coroutine : YieldInstruction {
    internal MonoBehaviour owner;
    internal readonly Stack<IEnumerator> stack = new();
    internal bool done;
    internal object wait;
    internal int readyFrame;
    internal double resumeAt;
    internal Coroutine() { }
}

public sealed class WaitForSeconds : YieldInstruction {
    internal readonly float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public sealed class WaitForEndOfFrame : YieldInstruction { }

public abstract class CustomYieldInstruction : IEnumerator {
    public abstract bool keepWaiting { get; }
    public object Current => null;
    public bool MoveNext() => keepWaiting;
    public void Reset() { }
}

// Game time: advanced only by the host's frames, by a fixed step.
public static class Time {
    /// <summary>
    /// Game time moves on by this fixed step each frame in this stub, however long the host takes
    /// between frames. Unity instead measures deltaTime from the real length of the last frame.
    /// </summary>
    public static float deltaTime => Engine.delta;
    public static float time => (float)Engine.time;
    /// <summary>
    /// This stub returns game time here, so it stands still between host frames and follows
    /// DeltaTime. In Unity, realtimeSinceStartup is wall-clock time that keeps running whether or
    /// not frames run.
    /// </summary>
    public static float realtimeSinceStartup => (float)Engine.time;
}
