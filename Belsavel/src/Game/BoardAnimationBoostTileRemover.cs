using System.Collections.Generic;
using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// The tile remover boost's effect: a scoop on the chosen slot.
	/// </summary>
	public static class BoardAnimationBoostTileRemover
	{
		public static float animationDuration = 0.5f;

		public static List<IBoardAnimation> MakeBoardAnimations(TileSlot slot)
		{
			List<IBoardAnimation> boardAnimations = new List<IBoardAnimation>();
			boardAnimations.Add(BoardAnimationEffect.MakeObject(slot, "BOOST_TILEREMOVER", animationDuration));
			return boardAnimations;
		}
	}
}
