/*
 * Checks whether a move involving the given slots is valid on a board.
 */
namespace Belsavel.Puzzle
{
	public interface IMoveValidator
	{
		bool IsValidMove(IPuzzleBoard board, params ITileSlot[] slots);
	}
}
