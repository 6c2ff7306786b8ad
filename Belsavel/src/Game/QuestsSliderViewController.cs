using UnityEngine;

using Belsavel.Core;
using Belsavel.Quests;
using Belsavel.UI;

namespace Belsavel.Game
{
	/// <summary>
	/// The quest slider of the world map, placed in the holder the map gives it; it shows how many
	/// quests are visible and follows quest starts and completions until Cleanup.
	/// </summary>
	public class QuestsSliderViewController
	{
		private GameObject _view;

		public QuestsSliderViewController()
		{
		}

		public static void Present(QuestsSliderViewController controller, GameObject holder)
		{
			controller.ShowView(holder);
		}

		private void ShowView(GameObject holder)
		{
			PrefabLoader.InstantiateOnObject(holder, "QuestsSliderView", (GameObject loadedObject) => {
				_view = loadedObject;
				// The visible list is made before the slider listens, so it hears a quest start or
				// completion first and the count reads it rebuilt.
				Singleton<VisibleQuestList>.Instance.enabled = true;
				QuestManager.OnQuestStarted += OnQuestsChanged;
				QuestManager.OnQuestComplete += OnQuestsChanged;
				UpdateView();
			});
		}

		public void Cleanup()
		{
			QuestManager.OnQuestStarted -= OnQuestsChanged;
			QuestManager.OnQuestComplete -= OnQuestsChanged;
			if (_view != null)
			{
				GameObject.Destroy(_view);
				_view = null;
			}
		}

		private void OnQuestsChanged(IQuest quest)
		{
			UpdateView();
		}

		private void UpdateView()
		{
			FontController countText = _view != null ? _view.GetComponentInChildren<FontController>() : null;
			if (countText != null)
			{
				countText.text = Singleton<VisibleQuestList>.Instance.QuestList.Count.ToString();
			}
		}
	}
}
