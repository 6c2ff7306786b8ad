using System.Linq;
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.Energy;
using Belsavel.Game;
using Belsavel.Game.ChangeEvents;
using Belsavel.Game.UI;
using Belsavel.Levels;
using Belsavel.Puzzle;
using Belsavel.UI;
using PlayerStandIn;
using UnityEngine;
using Xunit;

namespace Belsavel.Tests
{
	/// <summary>J31 (level start), J32 (play a level), J33 (boosts in a level), J34 (level end).</summary>
	[Collection("Game")]
	public class PuzzleTests
	{
		/// <summary>The view, in the screen's orientation (the dialogs have a landscape prefab).</summary>
		static GameObject View(string name)
		{
			return GameObject.Find("MainCanvas/" + name) ?? GameObject.Find("MainCanvas/" + name + "Landscape");
		}

		static readonly System.Collections.Generic.List<string> Errors = new System.Collections.Generic.List<string>();
		static PuzzleTests()
		{
			PlayerLoop.Log += (type, text) => { if (type == LogType.Exception || type == LogType.Error) Errors.Add(text); };
		}

		static void RunUntilShown(string name)
		{
			Assert.True(PlayerLoop.RunUntil(() => View(name) != null, 10), name + " did not open; views: " + string.Join(", ", GameObject.Find("MainCanvas").transform.Cast<Transform>().Select(t => t.name + ":" + t.gameObject.activeSelf)) + "\n" + string.Join("\n", Errors));
		}

		static AppGameController Game
		{
			get { return Singleton<AppGameController>.Instance; }
		}

		/// <summary>The board's state, once the level has made the board.</summary>
		static string BoardState
		{
			get {
				GameObject board = GameObject.FindGameObjectWithTag(AppGameController.BOARD_CONTROLLER_TAG);
				return board == null ? null : board.GetComponent<Animator>().CurrentStateName;
			}
		}

		static void RunUntilIdle()
		{
			PlayerLoop.RunFrame();
			Assert.True(PlayerLoop.RunUntil(() => BoardState == AppBoardStateIdle.stateName, 30), "board in " + BoardState + "\n" + string.Join("\n", Errors));
		}

		/// <summary>What a finger taps on the map for a level: the view loaded onto its node.</summary>
		static GameObject NodeView(int levelId)
		{
			WorldMapNode node = Object.FindObjectsOfType<WorldMapNode>().FirstOrDefault(n => n.levelId == levelId);
			Transform view = node == null ? null : node.transform.Find("WorldMapLevelNodeView(Clone)");
			return view == null ? null : view.gameObject;
		}

		/// <summary>Map → a tap on the level's node → its start dialog.</summary>
		static void OpenStartDialog(GameHarness game, int levelId)
		{
			// A player with no notices waiting over the map.
			game.Server.Data.Models.Remove("DisplayNotices");
			game.RunUntilState("Map");
			Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("MainCanvas/LoadingFullScreenDialog") == null && NodeView(levelId) != null, 20));
			Program.Tap(NodeView(levelId));
			RunUntilShown("LevelStartDialog");
		}

		/// <summary>The level's data as the server will send it, for a test's own level.</summary>
		static AppLevelDataMessage ServerLevel(GameHarness game, int levelId)
		{
			return (AppLevelDataMessage)((LevelDataDictionaryMessage)game.Server.Data.Models["LevelDatas"]).data[levelId];
		}

		/// <summary>The start dialog's row of pre-game boosts, or the level's boosts bar.</summary>
		static GameObject StartDialogBoosts
		{
			get { return View("LevelStartDialog").transform.Find("boostsHolder").gameObject; }
		}

		static GameObject LevelBoosts
		{
			get { return GameObject.FindGameObjectWithTag(ApplicationController.BOOSTS_HOLDER_TAG); }
		}

		/// <summary>A tap on the index-th boost of a row.</summary>
		static void TapBoost(GameObject row, int index)
		{
			Assert.True(PlayerLoop.RunUntil(() => row.transform.Find("PuzzleBoostView" + index) != null, 5), "no boost " + index);
			Program.Tap(row.transform.Find("PuzzleBoostView" + index).gameObject);
		}

		/// <summary>A tap on the buy button of the row's purchase view, once it is up.</summary>
		static void TapBuy(GameObject row, string purchaseView)
		{
			Assert.True(PlayerLoop.RunUntil(() => row.transform.Find(purchaseView + "(Clone)") != null, 2), "no " + purchaseView);
			Program.Tap(row.transform.Find(purchaseView + "(Clone)/_buyButton").gameObject);
		}

		static string BoostAmount(GameObject row, int index)
		{
			return row.transform.Find("PuzzleBoostView" + index + "/_amountText").GetComponent<FontController>().text;
		}

		/// <summary>Matching swaps, each played out, until the dialog shows (at most maxMoves).</summary>
		static void SwapUntilShown(string name, int maxMoves)
		{
			for (int i = 0; i < maxMoves && View(name) == null; i++) {
				MakeMatchingSwap();
				PlayerLoop.RunFrame();
				Assert.True(PlayerLoop.RunUntil(() => BoardState == AppBoardStateIdle.stateName || View(name) != null, 30), "board in " + BoardState);
			}
			RunUntilShown(name);
		}

		static void PlayLevel(GameHarness game, int levelId)
		{
			OpenStartDialog(game, levelId);
			View("LevelStartDialog").GetComponent<LevelStartView>().LevelStartButtonPressed();
			game.RunUntilState("Game");
			RunUntilIdle();
		}

		/// <summary>A finger put on one tile and moved onto the other, as the Player's drag does.</summary>
		static void Drag(TileSlot from, TileSlot to)
		{
			PlayerStandIn.Program.Drag(from.gameObject, to.gameObject);
		}

		/// <summary>A tap on the tile.</summary>
		static void Tap(TileSlot slot)
		{
			PlayerStandIn.Program.Tap(slot.gameObject);
		}

		static void MakeMatchingSwap()
		{
			var swap = ((AppMatchFinder)Game.BoardController.Board.MatchFinder).FindPotentialMatch();
			Assert.NotNull(swap);
			Drag(swap[0], swap[1]);
		}

		static System.Collections.Generic.List<System.Type> EventTypes(GameHarness game)
		{
			var types = game.Server.ChangeEvents.Select(e => e.message.GetType()).ToList();
			types.AddRange(Object.FindObjectOfType<ChangeEventController>().ChangeEvents.Select(e => e.GetType()));
			return types;
		}

		[Fact]
		public void StartDialogStartsTheLevelWithItsPreGameBoost()
		{
			using (var game = new GameHarness()) {
				OpenStartDialog(game, 1);
				int gems = Singleton<UserInfo>.Instance.FavorAmount;
				// Level 1's pre-game boost, extra moves: none held, so selecting it offers it.
				TapBoost(StartDialogBoosts, 0);
				TapBuy(StartDialogBoosts, "BoostPreGamePurchaseView");
				Assert.Equal(gems - 9, Singleton<UserInfo>.Instance.FavorAmount);
				Assert.Equal("1", BoostAmount(StartDialogBoosts, 0));

				View("LevelStartDialog").GetComponent<LevelStartView>().LevelStartButtonPressed();
				game.RunUntilState("Game");
				RunUntilIdle();
				Assert.Equal(1, Game.Game.levelData.levelData.levelId);
				// The level's 20 moves and the 5 of the pre-game boost.
				Assert.Equal(25, Game.Game.movesLeft);
				Assert.Equal(81, Game.BoardController.Board.BoardSlots.Count(slot => slot.HasTile()));
				Assert.Contains(typeof(StartLevelChangeEventMessage), EventTypes(game));
			}
		}

		[Fact]
		public void StartWithoutEnergyOffersEnergyInstead()
		{
			using (var game = new GameHarness()) {
				game.Server.Data.Models.Remove("DisplayNotices");
				game.RunUntilState("Map");
				EnergyManager energy = Singleton<EnergyManager>.Instance;
				energy.AddToEnergy(-energy.Energy(), false);
				OpenStartDialog(game, 1);
				View("LevelStartDialog").GetComponent<LevelStartView>().LevelStartButtonPressed();
				RunUntilShown("OutOfEnergyDialog");
				PlayerLoop.RunSeconds(1);
				Assert.Equal("Map", game.App.CurrentStateName);
			}
		}

		[Fact]
		public void SwapThatMatchesScoresAndCountsAMoveOtherSwapsGoBack()
		{
			using (var game = new GameHarness()) {
				PlayLevel(game, 2);
				// Level 2's board has holes in its corners.
				Assert.Null(Game.BoardController.Board.SlotAtPosition<TileSlot>(0, 0));
				Assert.Equal(77, Game.BoardController.Board.BoardSlots.Count(slot => slot.HasTile()));

				MakeMatchingSwap();
				RunUntilIdle();
				Assert.Equal(14, Game.Game.movesLeft);
				Assert.True(Game.Game.ScoreCalculator.Score >= 3 * ScoreCalculator.POINTS_PER_TILE);
				Assert.Equal(77, Game.BoardController.Board.BoardSlots.Count(slot => slot.HasTile()));

				AppPuzzleBoard board = Game.BoardController.Board;
				AppMatchFinder finder = (AppMatchFinder)board.MatchFinder;
				TileSlot a = null, b = null;
				foreach (TileSlot slot in board.BoardSlots) {
					foreach (ITileSlot neighbor in slot.Neighbors) {
						if (a == null && board.IsValidMove(slot, neighbor) && !finder.SwapMatches(slot, (TileSlot)neighbor)) {
							a = slot;
							b = (TileSlot)neighbor;
						}
					}
				}
				Tile tileA = a.TileObject;
				int score = Game.Game.ScoreCalculator.Score;
				Drag(a, b);
				RunUntilIdle();
				Assert.Same(tileA, a.TileObject);
				Assert.Equal(14, Game.Game.movesLeft);
				Assert.Equal(score, Game.Game.ScoreCalculator.Score);
			}
		}

		[Fact]
		public void BoostBoughtInTheBarFiresOnTheTappedTileAnInstantOneAtOnce()
		{
			using (var game = new GameHarness()) {
				// A recipe the blaster's cascades can't complete, so the level stays in play.
				ServerLevel(game, 1).appLevel.goal.recipe.amounts[0].amount = 99;
				PlayLevel(game, 1);
				BoostController boosts = Singleton<BoostController>.Instance;
				int gems = Singleton<UserInfo>.Instance.FavorAmount;
				// The bar of level 1's in-game boosts: cross blaster, tile remover, type destroyer,
				// extra moves. The blaster, none held, is bought; selected, it waits for a tile.
				TapBoost(LevelBoosts, 0);
				TapBuy(LevelBoosts, "BoostInGamePurchaseView");
				Assert.Equal(gems - 7, Singleton<UserInfo>.Instance.FavorAmount);
				Assert.Equal("1", BoostAmount(LevelBoosts, 0));
				// Selected and selected again, it is called off: a tile tapped then is only a touch.
				TapBoost(LevelBoosts, 0);
				TapBoost(LevelBoosts, 0);
				Tap(Game.BoardController.Board.SlotAtPosition<TileSlot>(4, 4));
				RunUntilIdle();
				Assert.Equal(0, Game.Game.ScoreCalculator.Score);

				TapBoost(LevelBoosts, 0);
				Tap(Game.BoardController.Board.SlotAtPosition<TileSlot>(4, 4));
				RunUntilIdle();
				Assert.Equal("0", BoostAmount(LevelBoosts, 0));
				Assert.Equal(20, Game.Game.movesLeft);
				// A row and a column of 9: 17 tiles.
				Assert.True(Game.Game.ScoreCalculator.Score >= 17 * ScoreCalculator.POINTS_PER_TILE);
				Assert.Equal(81, Game.BoardController.Board.BoardSlots.Count(slot => slot.HasTile()));

				// A tile remover bought is held; extra moves bought are used straight away.
				TapBoost(LevelBoosts, 1);
				TapBuy(LevelBoosts, "BoostInGamePurchaseView");
				Assert.Equal(1, boosts.QuantityOfBoost(boosts.GetBoostForItemId(911)));
				TapBoost(LevelBoosts, 3);
				TapBuy(LevelBoosts, "BoostInGamePurchaseView");
				Assert.Equal(25, Game.Game.movesLeft);
				Assert.Equal(gems - 7 - 5 - 9, Singleton<UserInfo>.Instance.FavorAmount);
			}
		}

		[Fact]
		public void WonLevelKeepsItsProgressAndNextOpensTheMapAtTheNextLevel()
		{
			using (var game = new GameHarness()) {
				// Level 2, won at 300 points: two matches at most.
				ServerLevel(game, 2).appLevel.targetScores = new System.Collections.Generic.List<int> { 300, 600, 900 };
				PlayLevel(game, 2);
				SwapUntilShown("LevelWinDialog", 2);
				var progress = Singleton<PuzzleLevelProgressDictionary>.Instance.LevelProgressForLevel(2);
				Assert.NotNull(progress);
				// The moves left were scored at the end.
				Assert.True(progress.LevelProgress.highScore >= 13 * ScoreCalculator.POINTS_PER_MOVE_LEFT);
				Assert.Equal(3, progress.LevelProgress.stars);
				FinishLevelChangeEventMessage finished = game.Sent<FinishLevelChangeEventMessage>().Single();
				Assert.Equal(2, finished.levelId);
				Assert.Equal(progress.LevelProgress.highScore, finished.score);
				Assert.Equal(3, finished.stars);

				// Next: the map, with level 3's start dialog open.
				View("LevelWinDialog").GetComponent<LevelWinView>().OnNextClick();
				game.RunUntilState("Map");
				Assert.True(PlayerLoop.RunUntil(() => View("LevelStartDialog") != null && View("LevelStartDialog").transform.Find("_headerText").GetComponent<FontController>().text == " 3", 20));
			}
		}

		[Fact]
		public void LostLevelOffersMovesThenTakesALifeOnGivingUpAndIsReplayed()
		{
			using (var game = new GameHarness()) {
				// Level 1 with one move for 99 tiles of its colour.
				AppLevelDataMessage level = ServerLevel(game, 1);
				level.appLevel.resourceAmount = 1;
				level.appLevel.goal.recipe.amounts[0].amount = 99;
				PlayLevel(game, 1);
				SwapUntilShown("LevelLoseUpsellDialog", 1);
				PlayerLoop.RunSeconds(0.5f);
				int gems = Singleton<UserInfo>.Instance.FavorAmount;
				View("LevelLoseUpsellDialog").GetComponent<LevelLoseUpsellView>().BoostButtonPressed();
				PlayerLoop.RunSeconds(3);
				Assert.Equal(5, Game.Game.movesLeft);
				Assert.Equal(gems - 9, Singleton<UserInfo>.Instance.FavorAmount);
				RunUntilIdle();

				// Another loss offers the moves again; giving up shows the lose view and spends
				// the level's life. Replay starts the level again.
				int energy = Singleton<EnergyManager>.Instance.Energy();
				SwapUntilShown("LevelLoseUpsellDialog", 5);
				// At once, before the dialog's penguin animation has loaded.
				View("LevelLoseUpsellDialog").GetComponent<LevelLoseUpsellView>().GiveUpButtonPressed();
				RunUntilShown("LevelLoseDialog");
				Assert.Equal(energy - 1, Singleton<EnergyManager>.Instance.Energy());
				View("LevelLoseDialog").GetComponent<LevelLoseView>().ReplayButtonPressed();
				Assert.True(PlayerLoop.RunUntil(() => View("LevelLoseDialog") == null && Game.Game.movesLeft == 1, 20));
				RunUntilIdle();
				Assert.Equal(0, Game.Game.ScoreCalculator.Score);
			}
		}
	}
}
