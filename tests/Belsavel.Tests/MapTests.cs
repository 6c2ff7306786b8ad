using System.Linq;
using Belsavel.Core;
using Belsavel.Game;
using Belsavel.Levels;
using Belsavel.Puzzle;
using Belsavel.UI;
using PlayerStandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Belsavel.Tests
{
	/// <summary>
	/// J30: the world map after login, on the region prefabs of the Player's first scene (their
	/// level nodes and vignettes laid out from the server's level data).
	/// </summary>
	[Collection("Game")]
	public class MapTests
	{
		/// <summary>The map, once its loading screen is gone and page 1's regions are laid out.</summary>
		static void EnterMap(GameHarness game)
		{
			// A player with no notices waiting over the map.
			game.Server.Data.Models.Remove("DisplayNotices");
			game.RunUntilState("Map");
			Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("MainCanvas/LoadingFullScreenDialog") == null
				&& Object.FindObjectsOfType<WorldMapNode>().Length == 6, 20));
		}

		static WorldMapNode Node(int levelId)
		{
			return Object.FindObjectsOfType<WorldMapNode>().Single(node => node.levelId == levelId);
		}

		/// <summary>What a finger taps on a node: the node view loaded onto it.</summary>
		static GameObject NodeView(int levelId)
		{
			return Node(levelId).transform.Find("WorldMapLevelNodeView(Clone)").gameObject;
		}

		static GameObject StartDialog
		{
			get { return GameObject.Find("MainCanvas/LevelStartDialog") ?? GameObject.Find("MainCanvas/LevelStartDialogLandscape"); }
		}

		[Fact]
		public void MapShowsItsRegionsNodesCentredOnTheNextLevelAndANodeTappedOpensItsLevel()
		{
			using (var game = new GameHarness()) {
				EnterMap(game);
				Assert.Equal("5", GameObject.Find("MainCanvas/WorldMapRootView/_energyAmountText").GetComponent<Text>().text);
				Assert.Equal("25", GameObject.Find("MainCanvas/WorldMapRootView/_currencyAmountText").GetComponent<Text>().text);
				// Page 1 holds regions 1 and 2; in each, the levels go up the map from its lowest node.
				Assert.Equal(Enumerable.Range(1, 6), Object.FindObjectsOfType<WorldMapNode>().Select(node => node.levelId).OrderBy(id => id));
				Assert.Equal("WorldMapRegion01(Clone)", Node(3).transform.parent.name);
				Assert.True(Node(1).transform.position.y < Node(2).transform.position.y && Node(2).transform.position.y < Node(3).transform.position.y);
				// Centred on level 2, the one to play: the page's tail (3400) and region 2 (3840)
				// above its region, two of region 1's node spacings (3840 / 4) above it, less 2720.
				VerticalTableView table = Object.FindObjectOfType<WorldMapRegionsController>().GetComponentInChildren<VerticalTableView>();
				Assert.Equal(3400 + 3840 + 2 * 960 - 2720, table.ScrollY);

				// Level 3 is locked: its node opens nothing. Level 2's opens its start dialog.
				Program.Tap(NodeView(3));
				PlayerLoop.RunSeconds(1);
				Assert.Null(StartDialog);
				Program.Tap(NodeView(2));
				Assert.True(PlayerLoop.RunUntil(() => StartDialog != null, 5));
				Assert.Equal(" 2", StartDialog.transform.Find("_headerText").GetComponent<FontController>().text);
			}
		}

		[Fact]
		public void ThePageTailLeadsToPageTwoWithTheDownloadedRegionsNodes()
		{
			using (var game = new GameHarness()) {
				EnterMap(game);
				// Region 3 comes in the region_03 bundle that the content packages download.
				Program.Run("tap \"WorldMap(Clone)/_tableView/_content/RegionHolder_0/WorldMapPageEndTail(Clone)\"");
				Assert.True(PlayerLoop.RunUntil(() => Object.FindObjectsOfType<WorldMapNode>().Length == 3, 10));
				Assert.Equal(new[] { 7, 8, 9 }, Object.FindObjectsOfType<WorldMapNode>().Select(node => node.levelId).OrderBy(id => id));
				Assert.Equal("WorldMapRegion03(Clone)", Node(7).transform.parent.name);
			}
		}

		[Fact]
		public void UnlockedLevelsVignetteShowsAndATapPlaysItsStory()
		{
			using (var game = new GameHarness()) {
				// Level 2 played: level 3, whose vignette region 1 holds, is unlocked.
				var userInfo = (Belsavel.Game.AppUserInfoMessage)game.Server.Data.Models["UserInfo"];
				userInfo.puzzleUserInfo.levelProgress.data[2] = new LevelProgressMessage { highScore = 2500, stars = 1 };
				EnterMap(game);
				WorldMapVignetteController vignette = Object.FindObjectOfType<WorldMapVignetteController>();
				Assert.Equal(3, vignette.levelId);
				Assert.True(vignette.Unlocked);
				Assert.NotNull(vignette.transform.Find("WorldMapVignette03(Clone)"));

				// Its script's one line is said by the second character.
				Program.Tap(vignette.transform.Find("InvisibleButton").gameObject);
				Assert.True(PlayerLoop.RunUntil(() => vignette.speechBubble2.bubbleText.text != null, 1));
				Assert.Equal("The road goes on.", vignette.speechBubble2.bubbleText.text);
				Assert.True(vignette.speechBubble2.bubbleText.gameObject.activeSelf);
				Assert.False(vignette.speechBubble1.bubbleText.gameObject.activeSelf);
			}
		}
	}
}
