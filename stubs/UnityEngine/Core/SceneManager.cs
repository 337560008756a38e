// Stand-in of Unity's SceneManager and LoadSceneMode (UnityEngine.SceneManagement): a scene is what Engine.SceneLoader builds.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0
    }

    public static class SceneManager
    {
        // At the end of the frame every object not kept by DontDestroyOnLoad is destroyed and the scene is built anew.
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Engine.pendingScene = sceneName;
        }
    }
}
