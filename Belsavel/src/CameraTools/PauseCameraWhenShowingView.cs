using UnityEngine;
using Belsavel.Core;
using Belsavel.UI;
using Belsavel.UI.Snapshotter;

namespace Belsavel.CameraTools
{
    /*
     * This script is responsible to pause all cameras when UI overlay is shown. it is meant to be put on UI root
     * so once UI is shown, all cameras are paused and once UI is hidden, camera is activated
     */

    public class PauseCameraWhenShowingView : MonoBehaviour, IViewEventSubscriber, IViewShowEndSubscriber, IViewHideBeginSubscriber
    {

        private ViewShowHideHelper _viewShowHideHelper;

        private void Awake()
        {
            _viewShowHideHelper = gameObject.GetOrAddComponent<ViewShowHideHelper>();
            _viewShowHideHelper.Subscribe(this);
        }

		#region Belsavel.UI.IViewSubscriber implementation

		public void OnViewShowEnd (GameObject view)
		{
			// Pauses only once the view has fully shown, so its show animation still renders live.
			MainCanvasSnapshotter.PauseAndDisplay();
		}
	
		public void OnViewHideBegin (GameObject view)
		{
			// Resumes as soon as hiding starts, so the scene is live behind the hide animation.
			MainCanvasSnapshotter.ResumeAndHide();
		}

		#endregion

        void OnDestroy()
        {
            _viewShowHideHelper.Unsubscribe(this);
        }

    }

}
