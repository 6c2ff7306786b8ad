/*
 * Gives read-only access to a TileSlotMessage.
 */
using Belsavel.Core.Protobuf;
using Belsavel.Puzzle;

namespace Belsavel.Puzzle
{
	public interface ITileSlotMessage
	{
		TileSlotMessage TileSlot { get; }
	}
}
