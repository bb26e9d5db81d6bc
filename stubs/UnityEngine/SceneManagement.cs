// Stand-in for the Unity engine: scene loading. The scene is rebuilt at the end of the frame by
// the builder the host registered under its name.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public bool isLoaded;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Host.LoadLater(sceneName);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Host.activeScene };
        }
    }
}
