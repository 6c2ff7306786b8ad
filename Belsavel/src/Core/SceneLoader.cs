using UnityEngine;

namespace Belsavel.Core
{
    /// <summary>
    /// Covers a reload of the game scene: ShowLoadingScene when local data must be reloaded, and
    /// FinishLoading once the fresh game context has arrived. The game runs in one scene whose
    /// objects follow the game context, so the reload is done when the context is.
    /// </summary>
    public class SceneLoader : Singleton<SceneLoader>
    {
        public bool IsLoading { get; private set; }

        public void ShowLoadingScene()
        {
            IsLoading = true;
            Debug.Log("SceneLoader: reloading the game data");
        }

        public void FinishLoading(string sceneName)
        {
            IsLoading = false;
            Debug.Log("SceneLoader: " + sceneName + " reloaded");
        }
    }
}
