/*
 * Makes tiles for a slot from a ProtobufMessage. Falling tiles also take a position and a board.
 */
using Belsavel.Core.Protobuf;
using UnityEngine;

namespace Belsavel.Puzzle
{
	public interface ITileFactory
	{
		ITile MakeTileForSlot(ProtobufMessage message, ITileSlot slot);
		ITile MakeFallingTileForSlot(ProtobufMessage message, ITileSlot slot, Vector3 position, IPuzzleBoard board);
	}
}
