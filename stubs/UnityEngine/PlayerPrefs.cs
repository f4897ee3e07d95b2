// Stand-in for the Unity engine: PlayerPrefs (one JSON file in persistentDataPath), Application and Debug.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine;

public static class PlayerPrefs {
    sealed class Data {
        public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
        public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
    }
    static Data data;
    static readonly JsonSerializerOptions options = new JsonSerializerOptions { WriteIndented = true };
    static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
    // In memory; read back from the file at the first use after a (re)start.
    static Data D => data ?? (data = File.Exists(FilePath) ? JsonSerializer.Deserialize<Data>(File.ReadAllText(FilePath), options) : new Data());
    internal static void Drop() => data = null;

    public static void SetInt(string key, int value) { DeleteKey(key); D.ints[key] = value; }
    public static void SetString(string key, string value) { DeleteKey(key); D.strings[key] = value ?? ""; }
    public static int GetInt(string key, int defaultValue = 0) => D.ints.TryGetValue(key, out var v) ? v : defaultValue;
    public static string GetString(string key, string defaultValue = "") => D.strings.TryGetValue(key, out var v) ? v : defaultValue;
    public static bool HasKey(string key) => D.ints.ContainsKey(key) || D.strings.ContainsKey(key);
    public static void DeleteKey(string key) { D.ints.Remove(key); D.strings.Remove(key); }
    public static void Save() {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(FilePath, JsonSerializer.Serialize(D, options));
    }
}

public static class Application {
    /// <summary>
    /// The property itself only stores the value, whereas in Unity setting it asks the player to
    /// run at that frame rate.
    /// </summary>
    public static int targetFrameRate { get; set; } = -1;
    public static string persistentDataPath => Engine.persistentDataPath ?? (Engine.persistentDataPath = Host.NewTempFolder());
    public static string loadedLevelName => Engine.activeScene;
    public static void Quit() => Engine.quitRequested = true;
    // Writes a blank 1x1 PNG at once; a relative name goes under persistentDataPath, as on mobile.
    public static void CaptureScreenshot(string filename) {
        var path = Path.Combine(persistentDataPath, filename);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGNgYGAAAAAEAAH2FzhVAAAAAElFTkSuQmCC"));
    }
}

public enum LogType { Error, Assert, Warning, Log, Exception }

public interface ILogger {
    bool logEnabled { get; set; }
    void Log(LogType logType, object message);
}

// Debug lines go to Console.Out and Host.Log while logEnabled; errors also to Host.Errors even when it is off.
public class Logger : ILogger {
    public bool logEnabled { get; set; } = true;
    public void Log(LogType logType, object message) {
        var text = message == null ? "Null" : message.ToString();
        if (logType == LogType.Error || logType == LogType.Exception) Engine.errors.Add(text);
        if (!logEnabled) return;
        Engine.log.Add(text);
        Console.Out.WriteLine(logType == LogType.Log ? text : logType + ": " + text);
    }
}

public static class Debug {
    public static ILogger unityLogger { get; } = new Logger();
    public static ILogger logger => unityLogger;
    public static void Log(object message) => unityLogger.Log(LogType.Log, message);
    public static void LogWarning(object message) => unityLogger.Log(LogType.Warning, message);
    public static void LogError(object message) => unityLogger.Log(LogType.Error, message);
    /// <summary>
    /// Unlike Unity, which logs the exception together with its stack trace, this keeps only the
    /// type name and the message.
    /// </summary>
    public static void LogException(Exception exception) => unityLogger.Log(LogType.Exception, exception.GetType().Name + ": " + exception.Message);
}
