/*
 * Builds a Tile GameObject under the parent transform from a tile message, gives it a primary
 * property and assigns it to the slot. MakeTileForSlot then places the tile on the slot as Idle,
 * and MakeFallingTileForSlot places it at the given point as Falling.
 */
using UnityEngine;
using Belsavel.Core.Protobuf;
using Belsavel.Puzzle;

namespace Belsavel.Game
{
	/// <summary>
	/// Makes tiles from tile messages (AppTileMessage or TilePrimaryPropertyMessage): in place, or
	/// falling from a point onto their slot.
	/// </summary>
	public class AppTileFactory : ITileFactory
	{
		private readonly AppPuzzleBoard _board;
		private readonly Transform _parent;

		public AppTileFactory(AppPuzzleBoard board, Transform parent)
		{
			_board = board;
			_parent = parent;
		}

		public ITile MakeTileForSlot(ProtobufMessage message, ITileSlot slot)
		{
			Tile tile = MakeTile(message, (TileSlot)slot);
			tile.transform.position = ((TileSlot)slot).transform.position;
			tile.TileState = Tile.State.Idle;
			return tile;
		}

		public ITile MakeFallingTileForSlot(ProtobufMessage message, ITileSlot slot, Vector3 position, IPuzzleBoard board)
		{
			Tile tile = MakeTile(message, (TileSlot)slot);
			tile.transform.position = position;
			tile.TileState = Tile.State.Falling;
			return tile;
		}

		private Tile MakeTile(ProtobufMessage message, TileSlot slot)
		{
			// An AppTileMessage is unwrapped to its primary. Any other message must itself be a
			// TilePrimaryPropertyMessage, or this cast throws.
			TilePrimaryPropertyMessage primary = message is AppTileMessage ? ((AppTileMessage)message).primary : (TilePrimaryPropertyMessage)message;
			GameObject tileObject = new GameObject("Tile");
			tileObject.transform.SetParent(_parent, false);
			Tile tile = tileObject.AddComponent<Tile>();
			tile.PrimaryProperty = TilePrimaryPropertyFactory.PropertyForMessage(primary);
			// Any tile already on the slot is destroyed before the new one is assigned to it.
			if (slot.TileObject != null) {
				slot.DestroyTile(0, false, false, null);
			}
			tile.AssignSlot(slot);
			return tile;
		}
	}
}
