// Stand-in for the Unity engine: Input (pointer and keys set by the host), KeyCode and Screen.
using System.Collections.Generic;

namespace UnityEngine;

public static class Input {
    internal static Vector3 pointer;
    static readonly HashSet<int> held = new(), next = new(), down = new(), up = new(),
        pendingDown = new HashSet<int>(), pendingUp = new HashSet<int>();
    internal const int Mouse = 100000; // mouse button b is kept as Mouse + b beside the key codes

    public static Vector3 mousePosition { get { return pointer; } }
    public static bool GetMouseButton(int button) { return held.Contains(Mouse + button); }
    public static bool GetMouseButtonDown(int button) { return down.Contains(Mouse + button); }
    public static bool GetMouseButtonUp(int button) { return up.Contains(Mouse + button); }
    public static bool GetKeyDown(KeyCode key) { return down.Contains((int)key); }

    // A change made by the host takes effect at the start of the next frame; its edge lasts that frame only.
    internal static void Set(int code, bool isDown) {
        if (next.Contains(code) == isDown) return;
        if (isDown) { next.Add(code); pendingDown.Add(code); }
        else { next.Remove(code); pendingUp.Add(code); }
    }
    internal static void BeginFrame() {
        held.Clear(); held.UnionWith(next);
        down.Clear(); down.UnionWith(pendingDown); pendingDown.Clear();
        up.Clear(); up.UnionWith(pendingUp); pendingUp.Clear();
    }
    internal static void EndFrame() { down.Clear(); up.Clear(); }
    internal static void Clear() {
        pointer = Vector3.zero;
        foreach (var s in new[] { held, next, down, up, pendingDown, pendingUp }) s.Clear();
    }
}

public enum KeyCode {
    None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
    Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
}

public static class Screen {
    public static int width { get { return Engine.screenWidth; } }
    public static int height { get { return Engine.screenHeight; } }
}
