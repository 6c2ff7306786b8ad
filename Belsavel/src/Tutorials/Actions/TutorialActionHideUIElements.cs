/*
 * Hides the configured objects while the action runs: the start hook builds one canvas-group
 * action that sets alpha 0, turns off interaction and ignores parent groups, and the end hook
 * undoes it.
 */
using UnityEngine;
using Belsavel.Actions;

namespace Belsavel.Tutorials.Actions
{
	public class TutorialActionHideUIElements : TutorialAction
	{
		private TutorialActionGameObjectInfo _gameObjectInfo;
		GameActionSetCanvasGroupProperties _setCanvasGroupAction;

		public TutorialActionHideUIElements()
		{
		}

		public override void OnActionStarted()
		{
			_setCanvasGroupAction           = new GameActionSetCanvasGroupProperties(_gameObjectInfo.GetObjectList());
			_setCanvasGroupAction.alpha     = 0;
			_setCanvasGroupAction.interactable = false;
			_setCanvasGroupAction.ignoreParentGroups = true;
			_setCanvasGroupAction.Execute();
		}

		public override void OnActionEnded()
		{
			// OnActionStarted must have run first, because that is where the action being undone
			// is created.
			_setCanvasGroupAction.Undo();
		}

		public override void LoadFromMessage(TutorialActionMessage message)
		{
			this._gameObjectInfo = new TutorialActionGameObjectInfo(message);
			base.LoadFromMessage(message);
		}
	}
}
