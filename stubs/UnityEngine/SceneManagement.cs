// Stand-in for Unity's engine: UnityEngine.SceneManagement (scenes are built by the host's SceneBuilder by name).
using UnityHost;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Inside a frame the load happens at the end of the frame; outside it happens at once.
        public static void LoadScene(string sceneName)
        {
            if (Core.inFrame) Core.sceneLoads.Add(sceneName);
            else Core.LoadSceneNow(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { m_Scene = sceneName, m_Frame = Time.frameCount };
            Core.ops.Add(op);
            return op;
        }
    }
}
