/*
 * Shows a modal tutorial dialog loaded by prefab name through the main view manager and tracks it
 * through view events. Creation is asynchronous: the callback stores the dialog, subscribes this
 * action to its events, shows it and moves it above the root view. Loading counts as finished once
 * the show begins, the auto-advance timer starts once it ends, and dismissal is recorded for the
 * dialog info, which gets this action as its data source.
 */
using UnityEngine;
using Belsavel.Core;
using Belsavel.UI;

namespace Belsavel.Tutorials.Actions
{
	public class TutorialActionShowDialog : TutorialAction, ITutorialActionDialogDataSource, IViewEventSubscriber, IViewShowBeginSubscriber, IViewShowEndSubscriber, IViewDismissSubscriber
	{
		private Dialog _dialog;
		private bool _dialogDismissed;
		private bool _viewShown;
		
		private TutorialActionDialogInfo _dialogInfo;
		private string _dialogName = "TutorialDialog";
		
		public TutorialActionShowDialog()
		{
		}

		public bool IsViewShown
		{
			get
			{
				return _viewShown;
			}
		}

		public bool IsViewDismissed
		{
			get
			{
				return _dialogDismissed;
			}
		}
			
		public override void OnActionStarted()
		{
			// If creation yields null, _viewShown never becomes true and IsFinishedLoading keeps
			// returning false.
			ViewManagerRegistry.MainViewManager.Create<Dialog>(_dialogName, delegate(Dialog createdDialog)
				{
					if (createdDialog == null)
						return;

					_dialog = createdDialog;

					//Remove back handler to ensure modality
					_dialog.GetOrAddComponent<AndroidBackNoOpBehavior>();

					_dialog.SubscribeToViewEvents(this);
					_dialog.Show();

					ViewManagerRegistry.MainViewManager.GetComponentInChildren<RootView>().MoveAboveRoot(_dialog.gameObject);
				});
		}

		/// <summary>
		/// Does nothing if the creation callback has not run yet.
		/// </summary>
		public override void OnActionEnded()
		{
			if (_dialog != null)
			{
				_dialog.Hide();
				_dialog = null;
			}
		}
			
		public override bool IsExitConditionMet()
		{
			return _dialogInfo.IsExitConditionMet();
		}

		public override bool IsFinishedLoading()
		{
			return _viewShown;
		}

		public override void LoadFromMessage(TutorialActionMessage message)
		{
			this._dialogName = message.dialogInfo.prefabName;
			this._dialogInfo = new TutorialActionDialogInfo(message, this);
			base.LoadFromMessage(message);
		}

		#region IViewEventSubscriber implementation

		public void OnViewShowBegin(GameObject view)
		{
			_viewShown = true;
		}

		public void OnViewShowEnd(GameObject view)
		{
			_dialogInfo.StartAutoAdvanceTimer ();
		}

		public void OnViewDismiss(GameObject view)
		{
			_dialogDismissed = true;
			view.GetComponent<Dialog>().UnsubscribeToViewEvents(this);
		}

		#endregion
	}
}
