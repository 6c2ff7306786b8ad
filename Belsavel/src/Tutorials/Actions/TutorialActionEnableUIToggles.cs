/*
 * Tutorial action that turns on every Toggle found on its configured objects when it starts and
 * turns them all off when it ends, whatever state each toggle had before the action.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.Tutorials.Actions
{
	public class TutorialActionEnableUIToggles : TutorialAction
	{
		private TutorialActionGameObjectInfo _gameObjectInfo;

		public TutorialActionEnableUIToggles()
		{
		}

		public override void OnActionStarted()
		{
			foreach (Toggle toggle in _gameObjectInfo.GetComponentList<Toggle>())
			{
				if (toggle == null)
					continue;

				toggle.isOn = true;
			}
		}

		public override void OnActionEnded()
		{
			foreach (Toggle toggle in _gameObjectInfo.GetComponentList<Toggle>())
			{
				if (toggle == null)
					continue;

				toggle.isOn = false;
			}
		}

		/// <summary>
		/// Must run before either hook, since both read the object info built here.
		/// </summary>
		public override void LoadFromMessage(TutorialActionMessage message)
		{
			this._gameObjectInfo = new TutorialActionGameObjectInfo(message);
			base.LoadFromMessage(message);
		}
	}
}
