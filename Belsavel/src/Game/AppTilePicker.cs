using System.Collections.Generic;
using Belsavel.Levels;
using Belsavel.Puzzle;

namespace Belsavel.Game
{
	/// <summary>
	/// Picks the tiles that fill the board: ordinary tiles of random colours, never one that would
	/// complete a line of three with the tiles already left of or above it. On a drop level it also
	/// brings in the ingredients still owed, one at a time at the top of a column.
	/// </summary>
	public class AppTilePicker : ITilePicker
	{
		public const int DEFAULT_COLOR_COUNT = 5;

		public int colorCount = DEFAULT_COLOR_COUNT;

		/// <summary>
		/// Drop ingredients still to bring onto the board.
		/// </summary>
		public int dropIngredientsToSpawn;

		private System.Random _random = new System.Random();

		public void Setup(ILevelDataMessage levelData)
		{
			AppLevelDataMessage appLevelData = levelData as AppLevelDataMessage;
			dropIngredientsToSpawn = 0;
			if (appLevelData != null && appLevelData.inGameTutorial != null && appLevelData.inGameTutorial.seed != 0) {
				_random = new System.Random(appLevelData.inGameTutorial.seed);
			}
			if (appLevelData != null && appLevelData.appLevel != null && appLevelData.appLevel.goal != null && appLevelData.appLevel.goal.drop != null) {
				dropIngredientsToSpawn = appLevelData.appLevel.goal.drop.minAmount;
			}
		}

		public void FillBoard(List<ITileSlot> tileSlotsToFill, ILevelDataMessage levelData, IPuzzleBoard board)
		{
			foreach (ITileSlot slot in tileSlotsToFill) {
				board.AddTileAtSlot(slot, PickTileMessage((TileSlot)slot, board, false));
			}
		}

		/// <summary>
		/// The tile for a slot; a refill at the top of a column may be a drop ingredient.
		/// </summary>
		public AppTileMessage PickTileMessage(TileSlot slot, IPuzzleBoard board, bool refill)
		{
			AppTileMessage tile = new AppTileMessage();
			if (refill && dropIngredientsToSpawn > 0 && _random.Next(4) == 0) {
				dropIngredientsToSpawn--;
				tile.primary.SetProperty(TilePrimaryPropertyType.DropIngredient, new TilePrimaryPropertyDropIngredientMessage());
				return tile;
			}
			List<int> colors = new List<int>();
			for (int color = 0; color < colorCount; color++) {
				if (!CompletesLine(board, slot, color, -1, 0) && !CompletesLine(board, slot, color, 0, -1)) {
					colors.Add(color);
				}
			}
			TilePrimaryPropertyColoredMessage colored = new TilePrimaryPropertyColoredMessage();
			colored.tileColor = colors.Count > 0 ? colors[_random.Next(colors.Count)] : _random.Next(colorCount);
			tile.primary.SetProperty(TilePrimaryPropertyType.Colored, colored);
			return tile;
		}

		public int RandomColor()
		{
			return _random.Next(colorCount);
		}

		private bool CompletesLine(IPuzzleBoard board, TileSlot slot, int color, int dx, int dy)
		{
			for (int i = 1; i <= 2; i++) {
				TileSlot other = board.SlotAtPosition<TileSlot>(slot.X + dx * i, slot.Y + dy * i);
				if (other == null || other.TileObject == null || other.TileObject.TileColor != color) {
					return false;
				}
			}
			return true;
		}
	}
}
