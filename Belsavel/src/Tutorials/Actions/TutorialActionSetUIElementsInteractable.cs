/*
 * Makes the configured objects interactable while the action runs, through one canvas-group action
 * that ignores parent groups and is undone when the action ends.
 */
using UnityEngine;
using Belsavel.Actions;

namespace Belsavel.Tutorials.Actions
{
	public class TutorialActionSetUIElementsInteractable : TutorialAction
	{
		private TutorialActionGameObjectInfo _gameObjectInfo;
		GameActionSetCanvasGroupProperties _setCanvasGroupAction;

		public TutorialActionSetUIElementsInteractable()
		{
		}

		public override void OnActionStarted()
		{
			_setCanvasGroupAction = new GameActionSetCanvasGroupProperties(_gameObjectInfo.GetObjectList());
			// No alpha is assigned here, unlike in the show and hide actions.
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
