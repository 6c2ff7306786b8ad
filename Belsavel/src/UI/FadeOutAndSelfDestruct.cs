using Belsavel.Core;
using UnityEngine;

namespace Belsavel.UI
{
    /// <summary>
    /// Added to a screen that is done (the splash, the login screen): fades its CanvasGroup to
    /// transparent, then destroys the object.
    /// </summary>
    public class FadeOutAndSelfDestruct : MonoBehaviour
    {
        public float duration = 0.5f;

        private CanvasGroup _canvasGroup;
        private float _elapsed;

        void Start()
        {
            _canvasGroup = gameObject.GetOrAddComponent<CanvasGroup>();
            // The fading screen no longer takes touches meant for the one beneath it.
            _canvasGroup.blocksRaycasts = false;
        }

        void Update()
        {
            _elapsed += Time.deltaTime;
            _canvasGroup.alpha = Mathf.Clamp01(1 - _elapsed / duration);
            if (_elapsed >= duration)
            {
                Destroy(gameObject);
            }
        }
    }
}
