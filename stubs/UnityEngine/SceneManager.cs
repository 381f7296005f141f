// A stand-in for the Unity engine, not Unity. The host has built what a scene holds: loading logs.
namespace UnityEngine.SceneManagement;

public enum LoadSceneMode { Single, Additive }

public static class SceneManager
{
    public static void LoadScene(string sceneName, LoadSceneMode mode) => Debug.LogFormat("Scene {0} loaded ({1})", sceneName, mode);
}
