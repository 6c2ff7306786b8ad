using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Belsavel.Core;
using Belsavel.Core.GameContext;
using Belsavel.Levels;
using Belsavel.Puzzle;
using Belsavel.UI;

namespace Belsavel.Game
{
	/// <summary>
	/// One level node of the world map: loads the node view onto the node object, shows the level
	/// number, and opens the level's start dialog when an unlocked node is tapped. The friends whose
	/// furthest level is the node's stand on it, as the leaderboard has them.
	/// </summary>
	public class LevelNodeController
	{
		/// <summary>
		/// Prefab of a friend standing on a node.
		/// </summary>
		private const string FRIEND_PREFAB_NAME = "LevelsLeaderboardMapItemView";

		private readonly int _levelId;
		private readonly GameObject _node;
		private readonly WorldMapRegionsController _regionsController;
		private readonly List<GameObject> _friendViews = new List<GameObject>();

		public LevelNodeController(int levelId, GameObject node, WorldMapRegionsController regionsController)
		{
			_levelId = levelId;
			_node = node;
			_regionsController = regionsController;
		}

		public static void Present(LevelNodeController controller)
		{
			controller.ShowView();
			controller.ShowFriends();
			GameContextController.OnGameContextUpdated += controller.OnGameContextUpdated;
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

		/// <summary>
		/// Each friend whose furthest level is this one, by a map item view with their picture; the
		/// friends shown before are taken off first.
		/// </summary>
		private void ShowFriends()
		{
			foreach (GameObject friendView in _friendViews)
			{
				if (friendView != null)
				{
					Object.Destroy(friendView);
				}
			}
			_friendViews.Clear();

			List<string> fbuids = Singleton<LevelsLeaderboard>.Instance.FbuidsForFurthestLevel(_levelId);
			if (fbuids == null)
			{
				return;
			}
			foreach (string fbuid in fbuids)
			{
				var config = new LevelsLeaderboardMapItemView.Config { fbuid = fbuid };
				PrefabLoader.InstantiateOnObject(_node, FRIEND_PREFAB_NAME, (GameObject loadedObject) => {
					_friendViews.Add(loadedObject);
					loadedObject.GetComponent<LevelsLeaderboardMapItemView>().Configure(config);
				});
			}
		}

		/// <summary>
		/// A new leaderboard puts the friends on the nodes again. A node taken off the map (its region
		/// unloaded) hears no more.
		/// </summary>
		private void OnGameContextUpdated(Dictionary<string, object> updatedKeys)
		{
			if (_node == null)
			{
				GameContextController.OnGameContextUpdated -= OnGameContextUpdated;
				return;
			}
			if (updatedKeys.ContainsKey("Leaderboard"))
			{
				ShowFriends();
			}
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
