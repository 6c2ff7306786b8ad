/*
 * Ends a puzzle level. It checks the game's win condition, and on a win it plays the win sound and
 * picks an animation prefab by level type. It then fills a LevelCompletionViewController from the
 * game's level data and score calculator and presents it.
 */
using Belsavel.Core;
using Belsavel.Audio;
using Belsavel.Levels;
using Belsavel.UI;

namespace Belsavel.Game
{
	public class LevelCompletion
	{
		public AppPuzzleGame game;
		public const string BG_LEVEL_WIN = "bg_level_win.wav";
		
		public LevelCompletion (AppPuzzleGame game)
		{
			this.game = game;
		}
		
		public void DoLevelCompletion () {
			bool won = game.WinCondition.ReachedGoal ();
			if (won) {
				WinLevel();
			}
			else {
				LoseLevel();
			}
		}
		
		void WinLevel() {
			AudioController.Instance.StopBGMusic();
			AudioController.Instance.PlaySFX(BG_LEVEL_WIN, 1.0f, 0);
			string penguinPostGameWinAssetKey = null;
			// Level types without a case leave the key null, so no completion animation prefab is
			// passed.
			switch (game.GetLevelType())
			{
			case LevelType.Recipe:
				penguinPostGameWinAssetKey = "PenguinPostGameWin";
				break;
			case LevelType.Glass:
				penguinPostGameWinAssetKey = "CatPostGameWin";
				break;
			case LevelType.Boss:
				penguinPostGameWinAssetKey = "YetiPostGameWin";
				break;
			case LevelType.Drop:
				penguinPostGameWinAssetKey = "WalrusPostGameWin";
				break;
			}
			ShowLevelCompletionUI(penguinPostGameWinAssetKey, true);
		}
		
		void LoseLevel() {
			// A loss always passes a null prefab name.
			string penguinPostGameLoseAssetKey = null;
			ShowLevelCompletionUI(penguinPostGameLoseAssetKey, false);
		}
		
		/// <summary>
		/// Stars, score and the replay flag are read from the game at call time.
		/// </summary>
		public void ShowLevelCompletionUI(string prefabName, bool won)
		{
			LevelCompletionViewController vc = new LevelCompletionViewController();
			vc.appLevelData = game.levelData;
			vc.stars = game.ScoreCalculator.Stars;

			vc.levelWon = won;
			vc.score = game.ScoreCalculator.Score;
			vc.enableReplayButton = game.ReplayButtonEnabled();
			vc.levelCompleteAnimationPrefabName = prefabName;
			vc.impossibleGame = game.impossibleGame;
			LevelCompletionViewController.Present(vc);
		}
	}
}
