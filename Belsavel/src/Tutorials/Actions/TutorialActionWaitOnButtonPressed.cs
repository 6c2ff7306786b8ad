/*
 * Waits for a click on any Button found on the configured objects: a listener is added to each
 * button at start and removed at end, and the first click sets a flag that meets the exit
 * condition.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.Tutorials.Actions
{
	public class TutorialActionWaitOnButtonPressed : TutorialAction
	{
		private TutorialActionGameObjectInfo _gameObjectInfo;

		/// <summary>
		/// Never reset, so once set it stays true for the life of this action instance.
		/// </summary>
		private bool _buttonPressed;

		public TutorialActionWaitOnButtonPressed()
		{
		}

		public override void OnActionStarted()
		{
			foreach (Button button in _gameObjectInfo.GetComponentList<Button>())
			{
				if (button == null)
					continue;

				button.onClick.AddListener(HandleButtonClicked);
			}
		}

		public override void OnActionEnded()
		{
			foreach (Button button in _gameObjectInfo.GetComponentList<Button>())
			{
				if (button == null)
					continue;

				button.onClick.RemoveListener(HandleButtonClicked);
			}
		}

		public override bool IsExitConditionMet()
		{
			return _buttonPressed;
		}

		public override void LoadFromMessage(TutorialActionMessage message)
		{
			this._gameObjectInfo = new TutorialActionGameObjectInfo(message);
			base.LoadFromMessage(message);
		}

		private void HandleButtonClicked()
		{
			_buttonPressed = true;
		}
	}
}
