using System;
using System.Collections.Generic;
using Belsavel.Puzzle;

namespace Belsavel.Game
{
	/// <summary>
	/// The level's score and its stars: one star for each of the level's target scores reached.
	/// </summary>
	public class ScoreCalculator : IScoreCalculator
	{
		public enum ScoreType
		{
			Tile,
			Special,
			Boost,
			EndGameBonus
		}

		public const int POINTS_PER_TILE = 60;
		public const int POINTS_PER_SPECIAL = 200;
		public const int POINTS_PER_MOVE_LEFT = 1000;

		/// <summary>
		/// Raised whenever points are added, with what they were scored for.
		/// </summary>
		public static event Action<ScoreType> OnScoreUpdated = delegate {};

		public static void TriggerScoreUpdatedForType(ScoreType type)
		{
			OnScoreUpdated(type);
		}

		private readonly List<int> _targetScores;

		public int Score { get; set; }

		public int Stars {
			get {
				int stars = 0;
				foreach (int target in _targetScores) {
					if (Score >= target) {
						stars++;
					}
				}
				return stars;
			}
		}

		public ScoreCalculator(List<int> targetScores)
		{
			_targetScores = targetScores ?? new List<int>();
		}

		public void Initialize()
		{
			Score = 0;
		}

		public void Reset()
		{
			Score = 0;
		}

		public void AddScore(ScoreType type, int points)
		{
			Score += points;
			TriggerScoreUpdatedForType(type);
		}
	}
}
