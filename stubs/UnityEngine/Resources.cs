// Stand-in for the Unity engine: Resources (JSON prefabs in Assets/Resources), AssetBundle (JSON bundles), WWW and WWWForm.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine;

public static class Resources {
    internal static readonly Dictionary<string, GameObject> prefabs = new();

    // The prefab Resources/<path>.json (the game loads prefabs only).
    public static T Load<T>(string path) where T : Object => (T)(Object)LoadPrefab(path);

    // The prefab asset itself (cached per path, never in the scene), or null when Resources/<path>.json is missing.
    internal static GameObject LoadPrefab(string path) {
        if (prefabs.TryGetValue(path, out var g)) return g;
        var file = Host.AssetsRoot == null ? null : Path.Combine(Host.AssetsRoot, "Resources", path + ".json");
        if (file == null || !File.Exists(file)) return null;
        return Prefab.Build(Prefab.Parse(File.ReadAllBytes(file)), Path.GetFileName(path), file, root => prefabs[path] = root);
    }
}

// A bundle file is a JSON object: asset name -> prefab tree, or -> a string naming a sprite.
public sealed class AssetBundle : Object {
    JsonElement assets;
    readonly Dictionary<string, GameObject> built = new();

    AssetBundle() { }
    internal static AssetBundle FromBytes(byte[] bytes, string name) {
        try {
            var root = Prefab.Parse(bytes);
            if (root.ValueKind == JsonValueKind.Object) return new AssetBundle { assets = root, m_Name = name };
        }
        catch (JsonException) { }
        Debug.LogError("The AssetBundle '" + name + "' can't be loaded: not a bundle");
        return null;
    }

    public string[] GetAllAssetNames() {
        var names = new List<string>();
        foreach (var p in assets.EnumerateObject()) names.Add(p.Name);
        return names.ToArray();
    }
    string Key(string name) {
        var all = GetAllAssetNames();
        return Array.Find(all, n => n == name) ?? Array.Find(all, n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
    }

    public Object LoadAsset(string name) => LoadAsset(name, typeof(Object));
    public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));
    public Object LoadAsset(string name, Type type) {
        var key = Key(name);
        if (key == null) return null;
        var v = assets.GetProperty(key);
        if (v.ValueKind == JsonValueKind.String) return Prefab.Placeholder(type, v.GetString());
        if (!built.TryGetValue(key, out var g)) g = Prefab.Build(v, key, "bundle " + this.name + ": " + key, root => built[key] = root);
        return type.IsAssignableFrom(typeof(GameObject)) ? g : typeof(Component).IsAssignableFrom(type) ? g.GetComponent(type) : null;
    }
}

// file:// reads the file at once. http(s):// starts a real request at once; it is in flight for the rest of the frame
// that started it and done from the next frame on (the engine then waits for the answer), so runs are deterministic.
public class WWW : CustomYieldInstruction, IDisposable {
    static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
    readonly Task task;
    readonly int doneFrame = Engine.inFrame ? Engine.frameCount + 1 : Engine.frameCount;
    byte[] data;
    string failure;
    AssetBundle bundle;

    public WWW(string url) : this(url, null, null) { }
    public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
    public WWW(string url, byte[] postData, Dictionary<string, string> headers) {
        this.url = url;
        var scheme = url == null || !url.Contains("://") ? "" : url.Substring(0, url.IndexOf("://")).ToLowerInvariant();
        if (scheme == "file") {
            var path = new Uri(url).LocalPath;
            if (File.Exists(path)) data = File.ReadAllBytes(path); else failure = "Couldn't open file " + path;
        }
        else if (scheme == "http" || scheme == "https") task = Task.Run(() => Request(postData, headers));
        else failure = "<url> malformed";
    }
    async Task Request(byte[] postData, Dictionary<string, string> headers) {
        try {
            var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (postData != null) req.Content = new ByteArrayContent(postData);
            foreach (var h in headers ?? new Dictionary<string, string>())
                if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value)) req.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
            using (var resp = await client.SendAsync(req).ConfigureAwait(false)) {
                data = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                if (!resp.IsSuccessStatusCode) failure = (int)resp.StatusCode + " " + resp.ReasonPhrase;
            }
        }
        catch (Exception e) { failure = (e.InnerException ?? e).Message; }
    }

    public string url { get; }
    public bool isDone {
        get {
            if (task == null) return true;
            if (Engine.frameCount < doneFrame) return false;
            try { task.Wait(); } catch { }
            return true;
        }
    }
    /// <summary>
    /// Only 0 or 1, unlike Unity, which reports fractional progress while a download runs.
    /// </summary>
    public float progress => isDone ? 1f : 0f;
    public override bool keepWaiting => !isDone;
    public string error => isDone ? failure : null;
    public byte[] bytes => isDone && data != null ? data : new byte[0];
    public string text => new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF');
    public AssetBundle assetBundle => (object)bundle != null || !isDone || failure != null || data == null ? bundle
        : bundle = AssetBundle.FromBytes(data, Path.GetFileNameWithoutExtension(new Uri(url).AbsolutePath));
    /// <summary>
    /// An empty body: unlike Unity, which aborts the transfer and frees it, a request still in
    /// flight keeps running.
    /// </summary>
    public void Dispose() { }

    /// <summary>
    /// The version is ignored and nothing is cached; this is a plain new WWW on every call.
    /// </summary>
    public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url);
}

public class WWWForm {
    readonly List<string> fields = new();
    public void AddField(string fieldName, string value) => fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value ?? ""));
    public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields));
    public Dictionary<string, string> headers => new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };
}
