/*
 * Highlights each configured object found in the scene while the action runs, creating one
 * highlight action per object at start and undoing all of them at end.
 */
using System.Collections.Generic;
using UnityEngine;
using Belsavel.Actions;

namespace Belsavel.Tutorials.Actions
{
	public class TutorialActionHighlightUIElements : TutorialAction
	{
		private TutorialActionGameObjectInfo _gameObjectInfo;
		private TutorialActionPositionInfo _positionInfo;

		private List<GameActionHighlightTransform> _highlightTransformActions;

		public TutorialActionHighlightUIElements()
		{
		}

		public override void OnActionStarted()
		{
			// A new list per start, so the end hook only undoes highlights from the latest run.
			_highlightTransformActions = new List<GameActionHighlightTransform>();

			foreach (GameObject gameObject in _gameObjectInfo.GetObjectList())
			{
				if (gameObject == null)
					continue;

				// Every object gets the same direction and position from the message's position
				// info.
				GameActionHighlightTransform highlightTransformAction = new GameActionHighlightTransform(gameObject.transform, false, 0, _positionInfo.Direction, _positionInfo.Position);
				highlightTransformAction.Execute();
				_highlightTransformActions.Add(highlightTransformAction);
			}
		}

		public override void OnActionEnded()
		{
			// Objects that were missing at start were skipped and have no entry here.
			foreach (GameActionHighlightTransform highlightTransformAction in _highlightTransformActions)
			{
				if (highlightTransformAction == null)
					continue;

				highlightTransformAction.Undo();
			}
		}

		public override void LoadFromMessage(TutorialActionMessage message)
		{
			this._gameObjectInfo = new TutorialActionGameObjectInfo(message);
			this._positionInfo   = new TutorialActionPositionInfo(message);
			base.LoadFromMessage(message);
		}
	}
}
