// Stand-in for the Unity engine: Host, the one class a host (the tests, stubs/Player) calls to drive the engine; game scripts never call it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine;

public static class Host {
    // A clean engine: every object dropped (kept ones too, no messages); scene builders, prefab caches, input, time,
    // frame count, log, sounds, quit flag and PlayerPrefs memory cleared; random seed 0; active scene "".
    // persistentDataPath: the given folder, or a fresh temp folder.
    public static void Reset(string persistentDataPath = null) {
        Engine.Clear();
        Engine.scenes.Clear();
        Resources.prefabs.Clear();
        Prefab.ClearCaches();
        Engine.log.Clear(); Engine.errors.Clear(); Engine.exceptions.Clear(); Engine.sounds.Clear();
        Engine.delta = 1f / 60f;
        Engine.screenWidth = 1080; Engine.screenHeight = 1920;
        Application.targetFrameRate = -1;
        Random.InitState(0);
        Directory.CreateDirectory(Engine.persistentDataPath = persistentDataPath ?? NewTempFolder());
    }

    // An app restart: every object dropped (no messages), unsaved PlayerPrefs lost (read back from the file at next use),
    // time, input, frame count, quit flag and active scene cleared; persistentDataPath, scene builders and AssetsRoot kept.
    public static void Restart() => Engine.Clear();

    static string assetsRoot;
    // The Assets folder; by default the first one found walking up from the current directory or the app's folder.
    public static string AssetsRoot {
        get {
            if (assetsRoot != null) return assetsRoot;
            foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                    if (Directory.Exists(Path.Combine(d.FullName, "Assets"))) return assetsRoot = Path.Combine(d.FullName, "Assets");
            return null;
        }
        set { assetsRoot = value; Resources.prefabs.Clear(); }
    }
    internal static string NewTempFolder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "unity-standin-" + Guid.NewGuid().ToString("N"))).FullName;

    // ---- scenes ----
    public static void RegisterScene(string name, Action builder) => Engine.scenes[name] = builder;
    public static string ActiveScene => Engine.activeScene;
    // Instantiates a Resources prefab into the scene, as if dropped into it (the copy keeps the prefab's name).
    public static GameObject Spawn(string resourcesPath) {
        var prefab = Resources.LoadPrefab(resourcesPath) ?? throw new FileNotFoundException("No prefab Resources/" + resourcesPath + ".json");
        var g = Object.Instantiate(prefab);
        g.name = prefab.name;
        return g;
    }

    // ---- frames: input edges, Start, Update, coroutines, OnGUI, end of frame (WaitForEndOfFrame, destroys,
    // scene load); then time advances by DeltaTime ----
    public static void Frame() => Engine.Frame();
    public static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }
    public static bool RunUntil(Func<bool> done, int maxFrames = 100000) {
        for (int i = 0; i < maxFrames && !done(); i++) Engine.Frame();
        return done();
    }
    public static void Seconds(float s) => Frames((int)Math.Ceiling(s / Engine.delta - 1e-4));
    public static float DeltaTime { get => Engine.delta; set => Engine.delta = value; }
    public static int ScreenWidth { get => Engine.screenWidth; set => Engine.screenWidth = value; }
    public static int ScreenHeight { get => Engine.screenHeight; set => Engine.screenHeight = value; }

    // ---- input: a change is seen from the next frame on; GetMouseButtonDown/Up and GetKeyDown/Up during that frame only ----
    public static void SetPointer(Vector3 position, bool down) { Input.pointer = position; Input.Set(Input.Mouse, down); }
    public static void Tap(Vector3 position) { SetPointer(position, true); Frame(); SetPointer(position, false); Frame(); }
    public static void SetKey(KeyCode key, bool down) => Input.Set((int)key, down);

    // ---- application messages, to the components of active objects ----
    public static void SendPause(bool paused) => Engine.Broadcast("OnApplicationPause", paused);
    public static void SendQuit() { Engine.Broadcast("OnApplicationQuit"); PlayerPrefs.Save(); }
    public static bool QuitRequested => Engine.quitRequested;

    // ---- what happened ----
    public static List<string> Log => Engine.log;                    // Debug output while logging is enabled
    public static List<string> Errors => Engine.errors;              // LogError/LogException lines, even while logging is off
    public static List<Exception> Exceptions => Engine.exceptions;   // thrown by messages and coroutines (logged; the loop goes on)
    public static List<string> Sounds => Engine.sounds;              // every clip played, in order
    public static List<string> Looping => Engine.looping;            // clips now playing with loop on

    // ---- the inspector's part: a field by name (private and base-class ones too), else a property ----
    public static void Set(object target, string field, object value) {
        var f = Prefab.FindField(target.GetType(), field);
        if (f != null) { f.SetValue(target, Convert(value, f.FieldType)); return; }
        var p = Property(target, field);
        p.SetValue(target, Convert(value, p.PropertyType));
    }
    public static T Get<T>(object target, string field) {
        var f = Prefab.FindField(target.GetType(), field);
        return (T)Convert(f != null ? f.GetValue(target) : Property(target, field).GetValue(target), typeof(T));
    }
    static PropertyInfo Property(object target, string name) =>
        target.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) ?? throw new MissingFieldException(target.GetType().Name, name);

    static object Convert(object value, Type type) {
        if (value == null || type.IsInstanceOfType(value)) return value;
        if (type.IsEnum) return value is string s ? Enum.Parse(type, s) : Enum.ToObject(type, value);
        return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }
}
