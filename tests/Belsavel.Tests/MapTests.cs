using System.Linq;
using Belsavel.Core;
using Belsavel.Game;
using Belsavel.Puzzle;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Belsavel.Tests
{
	/// <summary>J30: the world map after login.</summary>
	[Collection("Game")]
	public class MapTests
	{
		/// <summary>A region prefab whose children are its level nodes, as the map finds them by tag.</summary>
		static GameObject Region(string name, int nodes)
		{
			var region = new GameObject(name);
			for (int i = 0; i < nodes; i++) {
				var node = new GameObject("Node" + i) { tag = WorldMapRegionsController.LEVEL_NODE_TAG };
				node.transform.SetParent(region.transform, false);
				node.transform.localPosition = new Vector3(0, -1000 + 500 * i, 0);
			}
			return region;
		}

		[Fact]
		public void MapShowsTheHeaderAndTheLevelNodesOfItsRegions()
		{
			Resources.Register("WorldMapRegion01", Region("WorldMapRegion01", 3));
			Resources.Register("WorldMapRegion02", Region("WorldMapRegion02", 3));
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("MainCanvas/LoadingFullScreenDialog") == null
					&& Object.FindObjectsOfType<WorldMapNode>().Length == 6, 20));
				Assert.Equal("5", GameObject.Find("MainCanvas/WorldMapRootView/_energyAmountText").GetComponent<Text>().text);
				Assert.Equal("25", GameObject.Find("MainCanvas/WorldMapRootView/_currencyAmountText").GetComponent<Text>().text);
				Assert.Equal(Enumerable.Range(1, 9), Singleton<PuzzleLevelDataDictionary>.Instance.AllLevelIds().OrderBy(id => id));
				WorldMapNode[] nodes = Object.FindObjectsOfType<WorldMapNode>();
				Assert.True(nodes.Single(n => n.levelId == 2).nodeController.IsUnlocked());
				Assert.False(nodes.Single(n => n.levelId == 3).nodeController.IsUnlocked());
			}
		}
	}
}
