using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

// Starts the game as the player does: the boot scene (GameManager with its settings, the start, an EventSystem),
// then frames until the first scene is open and its fade is over.
public static class Boot
{
    // This checkout's bundle folder, as GameManager's server URL.
    public static readonly string Bundles = new Uri(Path.Combine(Host.AssetsRoot, "AssetBundles")).AbsoluteUri;
    static string url;

    // A fresh data folder; the tutorial counts as finished unless told otherwise.
    public static void Start(bool tutorialDone = true, string bundleUrl = null)
    {
        Host.Reset();
        Scenes.Register();
        url = bundleUrl ?? Bundles;
        if (tutorialDone) PlayerPrefs.SetInt(GameManager.TUTORIAL_KEY, 1);
        Open();
    }

    // The app quits (or is killed, with no quit message) and starts again on the same data folder.
    public static void Restart(bool kill = false)
    {
        if (!kill) Host.SendQuit();
        Host.Restart();
        Open();
    }

    static void Open()
    {
        SceneManager.LoadScene("Init");
        Host.RunUntil(() => Host.ActiveScene != "Init" && !FadeManager.instance.isFading, 600);
    }

    // The boot scene's objects and GameManager's inspector settings.
    public static void Scene()
    {
        GameObject game = new GameObject("GameManager");
        game.SetActive(false);
        GameManager manager = game.AddComponent<GameManager>();
        Host.Set(manager, "_urlToServer", url);
        Host.Set(manager, "_downloadType", AssetBundleDownloader.DownloadType.Local);
        game.SetActive(true);
        new GameObject("InitManager", typeof(InitManager));
        new GameObject("EventSystem", typeof(EventSystem));
    }

    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    // A tap at a point, and a button press (the handler the button is wired to) followed by a frame.
    public static void Tap(float x, float y) => Host.Tap(new Vector3(x, y, 0));
    public static void Press(Action handler) { handler(); Host.Frame(); }
}
