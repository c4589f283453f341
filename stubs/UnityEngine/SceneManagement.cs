// Stand-in for Unity's SceneManager: scenes are the host's list (StandIn.Scenes) by build index.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(int index)
        {
            buildIndex = index;
        }

        public int buildIndex { get; private set; }
    }

    public static class SceneManager
    {
        internal static Scene active = new Scene(-1);

        // Destroys the objects not kept by DontDestroyOnLoad and builds the scene (see StandIn for when).
        public static void LoadScene(int sceneBuildIndex)
        {
            StandIn.LoadScene(sceneBuildIndex);
        }

        public static Scene GetActiveScene()
        {
            return active;
        }
    }
}
