using System.Collections.Generic;
using UnityEngine;
using Belsavel.Core;
using Belsavel.Levels;
using Belsavel.Puzzle;

namespace Belsavel.Game
{
	/// <summary>
	/// Runs the level's board: it builds the board and drives it through the board states of its
	/// Animator (Idle, Swapping, Matching, SpecialSwap, Splitting, Removing, Falling, Spread,
	/// EndGameBonus), which share the level state. It also holds the rules the states share:
	/// removing matches with the specials they set off, gravity and refill.
	/// </summary>
	public class AppBoardController : MonoBehaviour, IPuzzleBoardController
	{
		/// <summary>
		/// Where the board's centre sits, in world units from the origin.
		/// </summary>
		public static Vector2 board_offset = Vector2.zero;

		public AppBoardLevelState levelState = new AppBoardLevelState();

		/// <summary>
		/// A swap that skips match checking and does not count as a move (set by tutorials).
		/// </summary>
		public bool freeMove;

		private AppPuzzleBoard _board;
		private Animator _animator;
		private TileSlot _requestedSwap1;
		private TileSlot _requestedSwap2;

		public AppPuzzleBoard Board {
			get { return _board; }
		}

		IPuzzleBoard IPuzzleBoardController.Board {
			get { return _board; }
		}

		public T BoardAsType<T>() where T : IPuzzleBoard
		{
			return (T)(IPuzzleBoard)_board;
		}

		private AppPuzzleGame Game {
			get { return Singleton<AppGameController>.Instance.Game; }
		}

		private void Awake()
		{
			_animator = GetComponent<Animator>();
		}

		/// <summary>
		/// Builds the level's board and enters the Idle state.
		/// </summary>
		public void SetupForLevel(ILevelDataMessage msg)
		{
			if (_board != null) {
				_board.Clear();
			}
			levelState.boardAnimations.Clear();
			levelState = new AppBoardLevelState();
			freeMove = false;
			_board = new AppPuzzleBoard(transform);
			_board.BoardInitializer.SetupBoard(msg, _board);
			for (int x = 0; x < _board.Width; x++) {
				for (int y = 0; y < _board.Height; y++) {
					TileSlot top = _board.SlotAtPosition<TileSlot>(x, y);
					if (top != null) {
						levelState.entrances.Add(top);
						break;
					}
				}
			}

			AppBorderController border = GetComponent<AppBorderController>();
			if (border != null) {
				border.Clear();
				border.SetupForLevel(msg, _board);
			}

			if (_animator == null) {
				_animator = GetComponent<Animator>();
			}
			foreach (AppBoardStateBehaviour state in _animator.GetBehaviours<AppBoardStateBehaviour>()) {
				state.boardController = this;
			}
			StateMachineUtils.TransitionToState(_animator, AppBoardStateIdle.stateName);
		}

		public void Clear()
		{
			levelState.boardAnimations.Clear();
			if (_board != null) {
				_board.Clear();
			}
		}

		#region Swaps

		public void SetSwappedSlots(TileSlot slot1, TileSlot slot2)
		{
			levelState.slot1Swapped = slot1;
			levelState.slot2Swapped = slot2;
		}

		public void ClearSwappedSlots()
		{
			levelState.slot1Swapped = null;
			levelState.slot2Swapped = null;
		}

		/// <summary>
		/// Asks for a swap of two neighbouring slots; the Idle state makes it if it is allowed.
		/// </summary>
		public void RequestSwap(TileSlot slot1, TileSlot slot2)
		{
			_requestedSwap1 = slot1;
			_requestedSwap2 = slot2;
		}

		public bool TakeRequestedSwap(out TileSlot slot1, out TileSlot slot2)
		{
			slot1 = _requestedSwap1;
			slot2 = _requestedSwap2;
			_requestedSwap1 = null;
			_requestedSwap2 = null;
			return slot1 != null && slot2 != null;
		}

		public void UpdateGameWithMoveMade()
		{
			Game.MakeMove();
		}

		public void AddToRecipe(RecipeAmountMessage recipeAmountMessage, int amount)
		{
			Game.WinCondition.AddToRecipe(recipeAmountMessage, amount);
		}

		#endregion

		#region Removal

		/// <summary>
		/// Scores a removed tile and counts it toward the goal.
		/// </summary>
		public void OnTileRemoved(Tile tile, bool shouldScore, bool isRecipe)
		{
			if (tile.PrimaryProperty != null && tile.PrimaryProperty.PropertyType() == TilePrimaryPropertyType.Spreadable) {
				levelState.removedSpreadableThisTurn = true;
			}
			if (Game == null) {
				return;
			}
			if (shouldScore) {
				bool special = tile.PrimaryProperty != null && tile.PrimaryProperty.PropertyType() == TilePrimaryPropertyType.Special;
				((ScoreCalculator)Game.ScoreCalculator).AddScore(special ? ScoreCalculator.ScoreType.Special : ScoreCalculator.ScoreType.Tile, special ? ScoreCalculator.POINTS_PER_SPECIAL : ScoreCalculator.POINTS_PER_TILE);
			}
			if (isRecipe) {
				Game.WinCondition.UpdateProgressWithTileRemoval(tile, Singleton<AppGameController>.Instance, this, null);
			}
		}

		/// <summary>
		/// Removes every match of the level state: the specials in a match set off their effects, the
		/// matched slots' properties wear down, neighbours of the match feel it, and a long match
		/// leaves its special tile behind.
		/// </summary>
		public void RemoveMatchedTiles()
		{
			List<MatchedTiles> matches = new List<MatchedTiles>(levelState.matchedTiles);
			levelState.matchedTiles.Clear();
			foreach (MatchedTiles match in matches) {
				ExpandSpecials(match);
				foreach (ITileSlot matchedSlot in match.TileSlots) {
					TileSlot slot = (TileSlot)matchedSlot;
					Tile tile = slot.TileObject;
					if (tile == null || tile.PrimaryProperty == null || tile.PrimaryProperty.AffectUnderlyingSlotOnMatch()) {
						UpdateSlotPropertiesWithMatch(slot, match);
					}
					if (tile == null || tile.PrimaryProperty == null) {
						continue;
					}
					tile.PrimaryProperty.UpdateWithMatch(tile, match, 0);
					if (tile.PrimaryProperty.CanBeRemoved()) {
						slot.DestroyTile(0, true, true, this);
					}
				}
				foreach (TileSlot slot in match.adjacentMatchSlots) {
					Tile tile = slot.TileObject;
					if (tile == null || tile.PrimaryProperty == null || match.TileSlots.Contains(slot)) {
						continue;
					}
					tile.PrimaryProperty.UpdateWithAdjacentMatch(tile, 0);
					if (tile.PrimaryProperty.CanBeRemoved()) {
						slot.DestroyTile(0, true, true, this);
					}
				}
				if (match.specialToCreate != SpecialTileType.None && match.specialSlot != null && match.specialSlot.TileObject == null) {
					TilePrimaryPropertySpecialMessage special = new TilePrimaryPropertySpecialMessage();
					special.tileColor = match.specialColor < 0 ? 0 : match.specialColor;
					special.specialType = (int)match.specialToCreate;
					AppTileMessage tileMessage = new AppTileMessage();
					tileMessage.primary.SetProperty(TilePrimaryPropertyType.Special, special);
					_board.AddTileAtSlot(match.specialSlot, tileMessage);
				}
				MatchedTiles.Registry.Store(match);
			}
		}

		private void UpdateSlotPropertiesWithMatch(TileSlot slot, MatchedTiles match)
		{
			List<TileSlotPropertyType> gone = new List<TileSlotPropertyType>();
			foreach (KeyValuePair<TileSlotPropertyType, TileSlotProperty> property in slot.properties) {
				if (property.Value.UpdateWithMatch()) {
					gone.Add(property.Key);
				}
			}
			foreach (TileSlotPropertyType type in gone) {
				slot.properties.Remove(type);
				if (Game != null) {
					Game.WinCondition.UpdateProgressWithMatchAtSlot(slot, Singleton<AppGameController>.Instance, this, match);
				}
			}
		}

		/// <summary>
		/// Adds to a match the slots its special tiles reach, and what the specials reached set off,
		/// until nothing more is added.
		/// </summary>
		private void ExpandSpecials(MatchedTiles match)
		{
			HashSet<TileSlot> activated = new HashSet<TileSlot>();
			bool added = true;
			while (added) {
				added = false;
				foreach (ITileSlot matchedSlot in new List<ITileSlot>(match.TileSlots)) {
					TileSlot slot = (TileSlot)matchedSlot;
					SpecialTileType special = slot.SpecialTypeOfTile();
					if (special == SpecialTileType.None || activated.Contains(slot)) {
						continue;
					}
					activated.Add(slot);
					foreach (TileSlot reached in SlotsReachedBySpecial(slot, special, -1)) {
						added |= match.TileSlots.Add(reached);
					}
				}
			}
		}

		/// <summary>
		/// The slots a special tile at a slot reaches; a type destroyer takes the given colour, or the
		/// commonest colour on the board for -1.
		/// </summary>
		public List<TileSlot> SlotsReachedBySpecial(TileSlot origin, SpecialTileType special, int color)
		{
			List<TileSlot> reached = new List<TileSlot>();
			List<ITileSlot> candidates = new List<ITileSlot>();
			switch (special) {
			case SpecialTileType.RowBlaster:
				candidates.AddRange(_board.SlotsInRow(origin.Y));
				break;
			case SpecialTileType.ColumnBlaster:
				candidates.AddRange(_board.SlotsInColumn(origin.X));
				break;
			case SpecialTileType.CrossBlaster:
				candidates.AddRange(_board.SlotsInRow(origin.Y));
				candidates.AddRange(_board.SlotsInColumn(origin.X));
				break;
			case SpecialTileType.Firework:
				for (int dx = -1; dx <= 1; dx++) {
					for (int dy = -1; dy <= 1; dy++) {
						TileSlot around = _board.SlotAtPosition<TileSlot>(origin.X + dx, origin.Y + dy);
						if (around != null) {
							candidates.Add(around);
						}
					}
				}
				break;
			case SpecialTileType.TypeDestroyer:
				if (color < 0) {
					color = CommonestColor();
				}
				foreach (ITileSlot slot in _board.BoardSlots) {
					Tile tile = ((TileSlot)slot).TileObject;
					if (tile != null && tile.TileColor == color) {
						candidates.Add(slot);
					}
				}
				break;
			}
			foreach (ITileSlot candidate in candidates) {
				TileSlot slot = (TileSlot)candidate;
				if (!reached.Contains(slot) && !slot.PropertiesAffectedBySpecialTileType(special).Empty()) {
					reached.Add(slot);
				}
			}
			return reached;
		}

		public int CommonestColor()
		{
			Dictionary<int, int> counts = new Dictionary<int, int>();
			int best = 0;
			int bestCount = 0;
			foreach (ITileSlot slot in _board.BoardSlots) {
				Tile tile = ((TileSlot)slot).TileObject;
				if (tile == null || tile.TileColor < 0) {
					continue;
				}
				int count;
				counts.TryGetValue(tile.TileColor, out count);
				counts[tile.TileColor] = ++count;
				if (count > bestCount) {
					best = tile.TileColor;
					bestCount = count;
				}
			}
			return best;
		}

		/// <summary>
		/// Every match on the board, each slot in at most one.
		/// </summary>
		public List<MatchedTiles> FindAllMatches()
		{
			List<MatchedTiles> matches = new List<MatchedTiles>();
			HashSet<ITileSlot> inMatch = new HashSet<ITileSlot>();
			foreach (ITileSlot slot in _board.BoardSlots) {
				if (inMatch.Contains(slot) || !slot.HasTile()) {
					continue;
				}
				MatchedTiles match = MatchedTiles.Registry.Fetch();
				_board.MatchFinder.FindMatchForTileSlot(slot, match);
				if (match.TileSlots.Count >= 3) {
					inMatch.UnionWith(match.TileSlots);
					matches.Add(match);
				}
				else {
					MatchedTiles.Registry.Store(match);
				}
			}
			return matches;
		}

		#endregion

		#region Falling

		/// <summary>
		/// Tiles drop into the empty slots below them, and new tiles fall in from above the top of
		/// every column into the slots left empty there.
		/// </summary>
		public void ApplyGravityAndRefill()
		{
			for (int x = 0; x < _board.Width; x++) {
				for (int y = _board.Height - 1; y >= 0; y--) {
					TileSlot slot = _board.SlotAtPosition<TileSlot>(x, y);
					if (slot == null || slot.TileObject != null || slot.properties.ContainsKey(TileSlotPropertyType.Trapped)) {
						continue;
					}
					for (int above = y - 1; above >= 0; above--) {
						TileSlot source = _board.SlotAtPosition<TileSlot>(x, above);
						if (source == null || source.TileObject == null) {
							continue;
						}
						if (source.CanTileFall()) {
							Tile tile = source.TileObject;
							tile.AssignSlot(slot);
							tile.TileState = Tile.State.Falling;
						}
						break;
					}
				}
				int dropped = 0;
				for (int y = 0; y < _board.Height; y++) {
					TileSlot slot = _board.SlotAtPosition<TileSlot>(x, y);
					if (slot == null) {
						continue;
					}
					if (slot.TileObject != null) {
						break;
					}
					if (slot.message != null && slot.message.dontFill) {
						continue;
					}
					dropped++;
					AppTileMessage tileMessage = ((AppTilePicker)_board.TilePicker).PickTileMessage(slot, _board, true);
					_board.AddFallingTile(slot, _board.WorldPositionFromGamePosition(x, -dropped), tileMessage);
				}
			}
		}

		public bool TilesMoving()
		{
			SlotWithTileEnumerator<TileSlot> slots = _board.SlotWithTileEnumerator<TileSlot>();
			while (slots.MoveNext()) {
				if (slots.Current.TileObject.TileState != Tile.State.Idle) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Collects the drop ingredients that reached a drop target or the bottom of their column;
		/// returns whether any was.
		/// </summary>
		public bool CollectDropIngredients()
		{
			bool collected = false;
			foreach (ITileSlot boardSlot in _board.BoardSlots) {
				TileSlot slot = (TileSlot)boardSlot;
				TilePrimaryPropertyDropIngredient ingredient = slot.TileObject == null ? null : slot.TileObject.PrimaryPropertyForType<TilePrimaryPropertyDropIngredient>();
				if (ingredient == null) {
					continue;
				}
				bool bottom = true;
				for (int y = slot.Y + 1; y < _board.Height; y++) {
					bottom &= _board.SlotAtPosition<TileSlot>(slot.X, y) == null;
				}
				if (bottom || slot.properties.ContainsKey(TileSlotPropertyType.DropTarget)) {
					ingredient.Collect();
					slot.DestroyTile(0, true, true, this);
					collected = true;
				}
			}
			return collected;
		}

		/// <summary>
		/// Gives the ordinary tiles new colours until a move is possible and nothing matches; returns
		/// false when no colouring gives a move.
		/// </summary>
		public bool Reshuffle()
		{
			AppTilePicker picker = (AppTilePicker)_board.TilePicker;
			AppMatchFinder matchFinder = (AppMatchFinder)_board.MatchFinder;
			for (int attempt = 0; attempt < 20; attempt++) {
				foreach (ITileSlot boardSlot in _board.BoardSlots) {
					TileSlot slot = (TileSlot)boardSlot;
					TilePrimaryPropertyColored colored = slot.TileObject == null ? null : slot.TileObject.PrimaryPropertyForType<TilePrimaryPropertyColored>();
					if (colored != null && colored.Reshufflable()) {
						colored.message.tileColor = picker.PickTileMessage(slot, _board, false).primary.colored.tileColor;
					}
				}
				if (matchFinder.MoveCount() > 0) {
					List<MatchedTiles> matches = FindAllMatches();
					foreach (MatchedTiles match in matches) {
						MatchedTiles.Registry.Store(match);
					}
					if (matches.Count == 0) {
						return true;
					}
				}
			}
			return false;
		}

		#endregion
	}
}
