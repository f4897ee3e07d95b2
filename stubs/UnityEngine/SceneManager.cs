// Stand-in for the Unity engine: SceneManager (scenes are builders the host registers by name).
namespace UnityEngine.SceneManagement;

public static class SceneManager {
    // At the end of the current frame (at once outside a frame): destroys the objects not kept, then runs the scene's builder.
    public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
}
