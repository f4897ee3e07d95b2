// The start: does the engine's part for the boot scene and no more. It builds the boot scene (GameManager with its
// settings, the start, an EventSystem), runs frames until the first scene is open, sends quit and ends.
// Debug output goes to the console. Usage: dotnet run --project stubs/Player [data folder] (default: a fresh temp folder).
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

Host.Reset(args.Length > 0 ? args[0] : null);
string bundles = new Uri(System.IO.Path.Combine(Host.AssetsRoot, "AssetBundles")).AbsoluteUri;
Host.RegisterScene("Init", () =>
{
    GameObject game = new GameObject("GameManager");
    game.SetActive(false); // the settings go in before Awake, as the scene file's would
    GameManager manager = game.AddComponent<GameManager>();
    Host.Set(manager, "_urlToServer", bundles);
    Host.Set(manager, "_downloadType", AssetBundleDownloader.DownloadType.Local);
    Host.Set(manager, "isOutPutLog", true);
    game.SetActive(true);
    new GameObject("InitManager", typeof(InitManager));
    new GameObject("EventSystem", typeof(EventSystem));
});

Console.WriteLine("data: " + Application.persistentDataPath);
SceneManager.LoadScene("Init");
bool opened = Host.RunUntil(() => Host.ActiveScene != "Init", 600);
Console.WriteLine(opened ? "scene: " + Host.ActiveScene : "no scene opened (errors: " + Host.Errors.Count + ")");
Host.SendQuit();
return opened ? 0 : 1;
