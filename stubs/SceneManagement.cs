// Stand-in for Unity's scene manager (and the UI namespace that ADS.cs names): a load takes effect
// at the start of the engine stand-in's next frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}

namespace UnityEngine.UI { }
