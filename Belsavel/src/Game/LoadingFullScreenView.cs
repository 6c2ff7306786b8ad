/*
 * Shows the loading screen's image: Configure clears the old sprite, then loads, asynchronously,
 * the sprite named by the controller.
 */
using UnityEngine;
using UnityEngine.UI;
using Belsavel.Core;
using Belsavel.UI;

namespace Belsavel.Game
{
    public class LoadingFullScreenView : MonoBehaviour, IConfigurable<LoadingFullScreenViewController>
    {
        [SerializeField]
        private UnityEngine.UI.Image _image = null;

        private LoadingFullScreenViewController _controller = null;

        public void Configure(LoadingFullScreenViewController controller)
        {
            _controller = controller;
            _image.sprite = null;
            _image.AsyncLoadSprite (_controller.GetImageName());
        }
    }
}
