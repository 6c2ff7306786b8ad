using Belsavel.Items;

namespace Belsavel.CellBoard {
	/// <summary>
	/// What a ground block asks of the board before it switches its tile, and the instantiator
	/// that loads the new tile.
	/// </summary>
	public interface IGroundDataSource {
		bool CanSwitchGroundTile(int tileId, int originalTileId);
		ItemInstantiator GetItemInstantiator();
	}
}
