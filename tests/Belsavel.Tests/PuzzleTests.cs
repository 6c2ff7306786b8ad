using System.Linq;
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.Energy;
using Belsavel.Game;
using Belsavel.Game.ChangeEvents;
using Belsavel.Game.UI;
using Belsavel.Puzzle;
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

		/// <summary>Map → the level's node → its start dialog.</summary>
		static void OpenStartDialog(GameHarness game, int levelId)
		{
			// A player with no notices waiting over the map.
			game.Server.Data.Models.Remove("DisplayNotices");
			game.RunUntilState("Map");
			PlayerLoop.RunSeconds(1);
			Object.FindObjectOfType<WorldMapRegionsController>().OnLevelNodeTapped(levelId);
			RunUntilShown("LevelStartDialog");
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
				BoostController boosts = Singleton<BoostController>.Instance;
				int gems = Singleton<UserInfo>.Instance.FavorAmount;
				Assert.True(boosts.PurchasePreGameBoost(boosts.GetBoostForItemId(913), 1));
				Assert.Equal(gems - 9, Singleton<UserInfo>.Instance.FavorAmount);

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
		public void TargetedBoostClearsTheTappedRowAndColumnAndABoughtBoostIsKept()
		{
			using (var game = new GameHarness()) {
				PlayLevel(game, 1);
				BoostController boosts = Singleton<BoostController>.Instance;
				IBoost blaster = boosts.GetBoostForItemId(910);
				boosts.AddBoost(blaster, 1);
				boosts.StageBoostPendingSelection(blaster);
				Tap(Game.BoardController.Board.SlotAtPosition<TileSlot>(4, 4));
				RunUntilIdle();
				Assert.Equal(0, boosts.QuantityOfBoost(blaster));
				Assert.Equal(20, Game.Game.movesLeft);
				// A row and a column of 9: 17 tiles.
				Assert.True(Game.Game.ScoreCalculator.Score >= 17 * ScoreCalculator.POINTS_PER_TILE);
				Assert.Equal(81, Game.BoardController.Board.BoardSlots.Count(slot => slot.HasTile()));

				int gems = Singleton<UserInfo>.Instance.FavorAmount;
				IBoost remover = boosts.GetBoostForItemId(911);
				Assert.True(boosts.PurchaseBoost(remover, 1));
				Assert.Equal(gems - 5, Singleton<UserInfo>.Instance.FavorAmount);
				Assert.Equal(1, boosts.QuantityOfBoost(remover));
			}
		}

		[Fact]
		public void WonLevelKeepsItsProgressAndNextOpensTheMapAtTheNextLevel()
		{
			using (var game = new GameHarness()) {
				PlayLevel(game, 3);
				Game.Game.WinCondition.CompleteGoal();
				MakeMatchingSwap();
				RunUntilShown("LevelWinDialog");
				var progress = Singleton<PuzzleLevelProgressDictionary>.Instance.LevelProgressForLevel(3);
				Assert.NotNull(progress);
				// The moves left were scored at the end.
				Assert.True(progress.LevelProgress.highScore >= 18 * ScoreCalculator.POINTS_PER_MOVE_LEFT);
				Assert.Equal(3, progress.LevelProgress.stars);
				Assert.Contains(typeof(FinishLevelChangeEventMessage), EventTypes(game));

				View("LevelWinDialog").GetComponent<LevelWinView>().OnNextClick();
				game.RunUntilState("Map");
			}
		}

		[Fact]
		public void LostLevelOffersMovesThenTakesALifeOnGivingUp()
		{
			using (var game = new GameHarness()) {
				PlayLevel(game, 1);
				Game.Game.movesLeft = 1;
				MakeMatchingSwap();
				RunUntilShown("LevelLoseUpsellDialog");
				PlayerLoop.RunSeconds(0.5f);
				int gems = Singleton<UserInfo>.Instance.FavorAmount;
				View("LevelLoseUpsellDialog").GetComponent<LevelLoseUpsellView>().BoostButtonPressed();
				PlayerLoop.RunSeconds(3);
				Assert.Equal(5, Game.Game.movesLeft);
				Assert.Equal(gems - 9, Singleton<UserInfo>.Instance.FavorAmount);
				RunUntilIdle();

				// Another loss offers the moves again; giving up shows the lose view and spends
				// the level's life.
				Game.Game.movesLeft = 1;
				int energy = Singleton<EnergyManager>.Instance.Energy();
				MakeMatchingSwap();
				RunUntilShown("LevelLoseUpsellDialog");
				PlayerLoop.RunSeconds(0.5f);
				View("LevelLoseUpsellDialog").GetComponent<LevelLoseUpsellView>().GiveUpButtonPressed();
				RunUntilShown("LevelLoseDialog");
				Assert.Equal(energy - 1, Singleton<EnergyManager>.Instance.Energy());
				View("LevelLoseDialog").GetComponent<LevelLoseView>().GiveUpButtonPressed();
				game.RunUntilState("Map");
			}
		}
	}
}
