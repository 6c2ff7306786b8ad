using UnityEngine;
using UnityEngine.UI;

using Belsavel.Core;
using Belsavel.Puzzle;
using Belsavel.UI;

namespace Belsavel.Game
{
	/// <summary>
	/// One level node of the world map: loads the node view onto the node object, shows the level
	/// number, and opens the level's start dialog when an unlocked node is tapped.
	/// </summary>
	public class LevelNodeController
	{
		private readonly int _levelId;
		private readonly GameObject _node;
		private readonly WorldMapRegionsController _regionsController;

		public LevelNodeController(int levelId, GameObject node, WorldMapRegionsController regionsController)
		{
			_levelId = levelId;
			_node = node;
			_regionsController = regionsController;
		}

		public static void Present(LevelNodeController controller)
		{
			controller.ShowView();
		}

		/// <summary>
		/// A level is unlocked once it or one of its parents has a progress record, or it has no parents.
		/// </summary>
		public bool IsUnlocked()
		{
			return Singleton<PuzzleLevelDataDictionary>.Instance.IsUnlocked(_levelId, Singleton<PuzzleLevelProgressDictionary>.Instance);
		}

		private void ShowView()
		{
			PrefabLoader.InstantiateOnObject(_node, "WorldMapLevelNodeView", (GameObject loadedObject) => {
				FontController label = loadedObject.GetComponentInChildren<FontController>();
				if (label != null)
				{
					label.text = _levelId.ToString();
				}
				loadedObject.GetOrAddComponent<Button>().onClick.AddListener(OnNodeTapped);
			});
		}

		private void OnNodeTapped()
		{
			if (IsUnlocked() && _regionsController != null)
			{
				_regionsController.OnLevelNodeTapped(_levelId);
			}
		}
	}
}
