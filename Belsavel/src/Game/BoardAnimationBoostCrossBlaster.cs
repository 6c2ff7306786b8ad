using System.Collections.Generic;
using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// The cross blaster boost's effect: a blast along the chosen slot's row and column.
	/// </summary>
	public static class BoardAnimationBoostCrossBlaster
	{
		public static float animationDuration = 0.6f;

		public static List<IBoardAnimation> MakeBoardAnimations(TileSlot slot)
		{
			List<IBoardAnimation> boardAnimations = new List<IBoardAnimation>();
			boardAnimations.Add(BoardAnimationEffect.MakeObject(slot, "BOOST_CROSSBLASTER", animationDuration));
			return boardAnimations;
		}
	}
}
