/*
 * Blocks interaction with the configured objects while the action runs, through one canvas-group
 * action that ignores parent groups and is undone when the action ends.
 */
using UnityEngine;
using Belsavel.Actions;

namespace Belsavel.Tutorials.Actions
{
	public class TutorialActionSetUIElementsNotInteractable : TutorialAction
	{
		private TutorialActionGameObjectInfo _gameObjectInfo;
		GameActionSetCanvasGroupProperties _setCanvasGroupAction;

		public TutorialActionSetUIElementsNotInteractable()
		{
		}
			
		public override void OnActionStarted()
		{
			_setCanvasGroupAction = new GameActionSetCanvasGroupProperties(_gameObjectInfo.GetObjectList());
			// No alpha is assigned here, unlike in the hide action, which also sets alpha to 0.
			_setCanvasGroupAction.interactable = false;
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
