/*
 * Character animation states. The progress steps are valued as percentages, and the other states
 * start at 1000, with gaps in the numbering.
 */
using System;

namespace Belsavel.Game
{
	public enum CharacterAnimationType
	{
		Progress0 = 0,
		Progress25 = 25,
		Progress50 = 50,
		Progress75 = 75,
		/// <summary>
		/// This is valued 99 because 100 belongs to ProgressWin.
		/// </summary>
		Progress100 = 99,
		ProgressWin = 100,

		Idle = 1000,
		Happy = 1001,
		Sad = 1002,
		Action = 1006,
		Reaction = 1007,
		SpecialIn = 1008,
        SpecialAction = 1010,
        SpecialOut = 1012,
		Win = 1013,
        SpecialOutCancel = 1014,
	}
}
