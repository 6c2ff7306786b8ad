/*
 * Shows the configured objects while the action runs, through one canvas-group action that sets
 * alpha 1, makes them interactable and ignores parent groups; the end hook undoes it.
 */
using UnityEngine;
using Belsavel.Actions;
using Belsavel.Core;

namespace Belsavel.Tutorials.Actions
{
	public class TutorialActionShowUIElements : TutorialAction
	{
		private TutorialActionGameObjectInfo _gameObjectInfo;
		GameActionSetCanvasGroupProperties _setCanvasGroupAction;

		public TutorialActionShowUIElements()
		{
		}

		public override void OnActionStarted()
		{
			_setCanvasGroupAction           = new GameActionSetCanvasGroupProperties(_gameObjectInfo.GetObjectList());
			_setCanvasGroupAction.alpha     = 1;
			_setCanvasGroupAction.interactable = true;
			_setCanvasGroupAction.ignoreParentGroups = true;
			_setCanvasGroupAction.Execute();
		}

		public override void OnActionEnded()
		{
			// Requires OnActionStarted to have created the action first.
			_setCanvasGroupAction.Undo();
		}

		public override void LoadFromMessage(TutorialActionMessage message)
		{
			this._gameObjectInfo = new TutorialActionGameObjectInfo(message);
			base.LoadFromMessage(message);
		}
	}
}
