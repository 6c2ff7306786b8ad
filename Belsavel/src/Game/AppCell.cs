using Belsavel.CellBoard;

namespace Belsavel.Game
{
	/// <summary>
	/// The game's cell: a cell under construction shows the construction prefab, named as the
	/// expansions' construction tiles are ("tile_construction", "wall_construction").
	/// </summary>
	public class AppCell : Cell
	{
		public override string DefaultBuildingStatePrefabName(int itemId)
		{
			return "item_construction";
		}
	}
}
