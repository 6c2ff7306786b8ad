/*
 * A special swap that reports its type and, when applied to a board, returns the matched tiles.
 */
using System;

namespace Belsavel.Game
{
	public interface ISpecialSwap
	{
		SpecialSwapType Type();
		MatchedTiles Apply(AppBoardController boardController);
	}
}
