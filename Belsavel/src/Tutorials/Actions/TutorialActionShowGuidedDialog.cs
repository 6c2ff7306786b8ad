/*
 * Shows a guided dialog whose controller is built at load time from the message's body text,
 * character image path and position info. Starting presents it by prefab name and listens for
 * ViewDidShow, whose handler starts the auto-advance timer and then unsubscribes itself. Ending
 * dismisses the dialog unless it was already dismissed, and loading and dismissal state are read
 * straight from the controller.
 */
using Belsavel.Core;
using UnityEngine;

namespace Belsavel.Tutorials.Actions
{
	public class TutorialActionShowGuidedDialog : TutorialAction, ITutorialActionDialogDataSource
	{
		private TutorialGuideDialogViewController _guideViewController;

		private string _dialogName;
		private bool _dialogDismissed;
		
		private TutorialActionDialogInfo _dialogInfo;
		private TutorialActionPositionInfo _positionInfo;
		
		public TutorialActionShowGuidedDialog()
		{
		}

		public override void OnActionStarted()
		{
			TutorialGuideDialogViewController.Present(_guideViewController, _dialogName);
			_guideViewController.ViewDidShow += HandleViewDidShow;
		}

		public override void OnActionEnded()
		{
			if (!_guideViewController.IsViewDismissed)
			{
				_guideViewController.Dismiss();
			}
			// Still needed when the action ends before the dialog was shown, because the handler
			// has not removed itself then.
			_guideViewController.ViewDidShow -= HandleViewDidShow;
		}

		public override bool IsExitConditionMet()
		{
			return _dialogInfo.IsExitConditionMet();						
		}

		public override bool IsFinishedLoading ()
		{
			return _guideViewController.IsViewShown;
		}

		public override void LoadFromMessage(TutorialActionMessage message)
		{
			_dialogName    = message.dialogInfo.prefabName;
			_dialogInfo    = new TutorialActionDialogInfo(message, this);
			_positionInfo  = new TutorialActionPositionInfo(message);

			string dialogBody       = message.dialogInfo.body;
			string characterImagePath = message.dialogInfo.characterImage;
			// Created at load, so the properties below have a controller to read even before the
			// action starts.
			_guideViewController    = new TutorialGuideDialogViewController(dialogBody, characterImagePath, _positionInfo.Position, _positionInfo.Anchor, _positionInfo.Direction);

			base.LoadFromMessage(message);
		}

		public bool IsViewShown 
		{
			get
			{
				return _guideViewController.IsViewShown;
			}
		}

		public bool IsViewDismissed 
		{
			get
			{
				return _guideViewController.IsViewDismissed;
			}
		}
			
		private void HandleViewDidShow()
		{
			_dialogInfo.StartAutoAdvanceTimer ();
			_guideViewController.ViewDidShow -= HandleViewDidShow;
		}

	}
}
