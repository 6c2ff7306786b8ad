/*
 * Queues and shows the invite intro dialog. A tap on invite opens the Facebook invite and hides
 * the dialog, and dismissal removes ShowView from the presentation queue and unsubscribes from
 * view events. InviteFriends relies on _dialog, which is set only in ShowView's callback.
 */
using System.Collections.Generic;

using UnityEngine;

using Belsavel.Core;
using Belsavel.Core.API;
using Belsavel.Core.GameContext;
using Belsavel.Social;
using Belsavel.UI;

namespace Belsavel.Game
{
	public class InviteIntroDialogController : IViewEventSubscriber, IViewDismissSubscriber
	{
		Dialog _dialog = null;

		public InviteIntroDialogController() {
		}
		
		public static void Present(InviteIntroDialogController controller, ViewPresentation presentationType)
		{
			ViewPresentationManager.Instance.Push(controller.ShowView, presentationType);
		}
		
		private void ShowView()
		{
			ViewManagerExtensions.Create<Dialog>(ViewManagerRegistry.MainViewManager, "InviteIntroDialog", (dialog) => {
	            dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();

	            InviteIntroDialogView view = dialog.gameObject.GetComponent<InviteIntroDialogView>();
	            view.Configure(this);
				
	            dialog.SubscribeToViewEvents(this);
	            // Subscribes before Show, so events raised while showing already reach this
	            // controller.
	            dialog.Show();
				
	            this._dialog = dialog;
			});
		}
		
		public void OnViewDismiss(GameObject view)
		{
			if (ViewPresentationManager.Instance != null) {
				ViewPresentationManager.Instance.Remove(ShowView);
			}
			
			_dialog.UnsubscribeToViewEvents(this);
		}
		
		public void InviteFriends()
		{
			AppFacebookHelper.Instance.Invite();
			// The dialog hides right after the invite call, without waiting for its result.
			_dialog.Hide();
		}
	}
}
