/*
 * Waits for any value change on a Toggle found on the configured objects, adding a listener to
 * each at start and removing it at end.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.Tutorials.Actions
{
	public class TutorialActionWaitOnToggleChanged : TutorialAction
	{
		private TutorialActionGameObjectInfo _gameObjectInfo;

		/// <summary>
		/// Set by the first change and never reset.
		/// </summary>
		private bool _toggleChanged;

		public TutorialActionWaitOnToggleChanged()
		{
		}

		public override void OnActionStarted()
		{
			foreach (Toggle toggle in _gameObjectInfo.GetComponentList<Toggle>())
			{
				if (toggle == null)
					continue;

				toggle.onValueChanged.AddListener(HandleToggleValueChanged);
			}
		}

		public override void OnActionEnded()
		{
			foreach (Toggle toggle in _gameObjectInfo.GetComponentList<Toggle>())
			{
				if (toggle == null)
					continue;

				toggle.onValueChanged.RemoveListener(HandleToggleValueChanged);
			}
		}

		public override bool IsExitConditionMet()
		{
			return _toggleChanged;
		}

		public override void LoadFromMessage(TutorialActionMessage message)
		{
			this._gameObjectInfo = new TutorialActionGameObjectInfo(message);
			base.LoadFromMessage(message);
		}

		/// <summary>
		/// Turning a toggle on and turning it off both count; the new value is ignored.
		/// </summary>
		private void HandleToggleValueChanged(bool value)
		{
			_toggleChanged = true;
		}
	}
}
