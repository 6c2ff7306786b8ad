/*
 * Keeps a count still required for each recipe key; the constructor fills these counts from the
 * goal's type. Match and removal callbacks lower the counts but never below zero. A copy of the
 * starting counts feeds GoalProgress and Reset. The goal is reached after CompleteGoal, when every
 * count is zero, or, if no key was added, once the score reaches the first target score.
 */
using System.Collections.Generic;
using Belsavel.Puzzle;

namespace Belsavel.Game
{
	/// <summary>
	/// A level's goal as recipe amounts still required: tiles of a kind to clear (recipe and boss
	/// levels), ingredients to bring down (drop levels), glass to break (glass levels). A level whose
	/// goal names nothing is won by reaching its first target score.
	/// </summary>
	public class AppWinCondition : IAppWinCondition
	{
		/// <summary>
		/// Keys are matched with RecipeAmountMessage's own Equals and GetHashCode. This holds for
		/// lookups from tiles and slots as well.
		/// </summary>
		private readonly Dictionary<RecipeAmountMessage, int> _required = new Dictionary<RecipeAmountMessage, int>();
		private readonly Dictionary<RecipeAmountMessage, int> _initial = new Dictionary<RecipeAmountMessage, int>();
		private readonly int _targetScore;
		private bool _completed;

		public AppWinCondition(AppLevelMessage appLevel, AppPuzzleBoard board)
		{
			LevelGoalMessage goal = appLevel.goal ?? new LevelGoalMessage();
			switch (goal.levelType) {
			case LevelType.Recipe:
				if (goal.recipe != null) {
					AddAmounts(goal.recipe.amounts);
				}
				break;
			case LevelType.Boss:
				if (goal.boss != null) {
					AddAmounts(goal.boss.amounts);
				}
				break;
			case LevelType.Drop:
				RecipeAmountMessage ingredient = new RecipeAmountMessage();
				ingredient.tilePrimaryPropertyType = TilePrimaryPropertyType.DropIngredient;
				// A drop level without drop data still gets the ingredient key, with zero
				// required.
				AddToRecipe(ingredient, goal.drop != null ? goal.drop.minAmount : 0);
				break;
			case LevelType.Glass:
				SlotEnumerator<TileSlot> slots = board.SlotEnumerator<TileSlot>();
				while (slots.MoveNext()) {
					TileSlotProperty glass;
					// Each slot carrying Glass adds one under that glass property's own key. For
					// example, five glass slots make a count of 5.
					if (slots.Current.properties.TryGetValue(TileSlotPropertyType.Glass, out glass)) {
						AddToRecipe(glass.RecipeAmountMessage, 1);
					}
				}
				break;
			}
			foreach (KeyValuePair<RecipeAmountMessage, int> amount in _required) {
				_initial[amount.Key] = amount.Value;
			}
			// Used only when the goal added no keys; with no target scores it is 0.
			_targetScore = appLevel.targetScores != null && appLevel.targetScores.Count > 0 ? appLevel.targetScores[0] : 0;
		}

		private void AddAmounts(List<RecipeAmountMessage> amounts)
		{
			if (amounts == null) {
				return;
			}
			foreach (RecipeAmountMessage amount in amounts) {
				AddToRecipe(amount, amount.amount);
			}
		}

		public ICollection<RecipeAmountMessage> RecipeAmounts {
			get { return _required.Keys; }
		}

		public int QuantityForRecipeAmountMessage(RecipeAmountMessage recipeAmountMessage)
		{
			int quantity;
			_required.TryGetValue(recipeAmountMessage, out quantity);
			return quantity;
		}

		public void UpdateForRecipeAmountMessage(RecipeAmountMessage message)
		{
			int quantity;
			if (_required.TryGetValue(message, out quantity) && quantity > 0) {
				// The count drops by the message's amount, or by 1 when that amount is not
				// positive. For example, 3 left and an amount of 5 gives -2, which is clamped to
				// 0.
				_required[message] = quantity - (message.amount > 0 ? message.amount : 1);
				if (_required[message] < 0) {
					_required[message] = 0;
				}
			}
		}

		public void UpdateProgressWithMatchAtSlot(TileSlot removedTileSlot, AppGameController gameController, AppBoardController boardController, MatchedTiles match)
		{
			RecipeAmountMessage glass = new RecipeAmountMessage();
			glass.tileSlotPropertyType = TileSlotPropertyType.Glass;
			// One glass is counted only once the slot no longer has the Glass property. The key is
			// a new message that holds just the Glass slot property type.
			if (!removedTileSlot.properties.ContainsKey(TileSlotPropertyType.Glass)) {
				UpdateForRecipeAmountMessage(glass);
			}
		}

		public void UpdateProgressWithTileRemoval(Tile removedTile, AppGameController gameController, AppBoardController boardController, MatchedTiles match)
		{
			if (removedTile.PrimaryProperty != null) {
				UpdateForRecipeAmountMessage(removedTile.PrimaryProperty.RecipeAmountMessage);
			}
		}

		public bool CanProgressBeCompleteWithMatch(MatchedTiles match)
		{
			// Works on a copy and takes one off per matched tile whose key is required. For
			// example, red needing 2 and three red tiles matched gives -1, so it returns true.
			Dictionary<RecipeAmountMessage, int> left = new Dictionary<RecipeAmountMessage, int>(_required);
			foreach (ITileSlot slot in match.TileSlots) {
				Tile tile = ((TileSlot)slot).TileObject;
				int quantity;
				if (tile != null && tile.PrimaryProperty != null && left.TryGetValue(tile.PrimaryProperty.RecipeAmountMessage, out quantity)) {
					left[tile.PrimaryProperty.RecipeAmountMessage] = quantity - 1;
				}
			}
			foreach (int quantity in left.Values) {
				if (quantity > 0) {
					return false;
				}
			}
			// With no keys at all, a match can never complete the goal.
			return left.Count > 0;
		}

		public int WinConditionRemaining()
		{
			int remaining = 0;
			foreach (int quantity in _required.Values) {
				remaining += quantity;
			}
			return remaining;
		}

		public string GoalProgress()
		{
			int total = 0;
			foreach (int quantity in _initial.Values) {
				total += quantity;
			}
			// For example, 10 to start with 4 remaining gives "6/10".
			return (total - WinConditionRemaining()) + "/" + total;
		}

		public bool AddToRecipe(RecipeAmountMessage recipeAmountMessage, int amount)
		{
			if (recipeAmountMessage == null) {
				return false;
			}
			int quantity;
			_required.TryGetValue(recipeAmountMessage, out quantity);
			// A missing key starts from 0, and a repeated key adds onto its count. Only a null key
			// returns false.
			_required[recipeAmountMessage] = quantity + amount;
			return true;
		}

		public void CompleteGoal()
		{
			_completed = true;
		}

		public bool ReachedGoal()
		{
			if (_completed) {
				return true;
			}
			if (_required.Count == 0) {
				AppGameController gameController = Singleton<AppGameController>.Instance;
				// Max with 1 means a target of 0 still needs a score of at least 1.
				return gameController.Game != null && gameController.Game.ScoreCalculator.Score >= System.Math.Max(_targetScore, 1);
			}
			return WinConditionRemaining() == 0;
		}

		public void Reset()
		{
			// Puts back the starting counts and drops any key added after the constructor.
			_completed = false;
			_required.Clear();
			foreach (KeyValuePair<RecipeAmountMessage, int> amount in _initial) {
				_required[amount.Key] = amount.Value;
			}
		}
	}
}
