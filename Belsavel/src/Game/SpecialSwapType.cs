/*
 * Kinds of special swap, for a single special tile or a pair of them. None is 0 and the rest count
 * up from 1.
 */
namespace Belsavel.Game
{
	public enum SpecialSwapType
	{
		None = 0,

		TwoLineBlasters,
		RowBlasterPlusCrossBlaster,
		ColumnBlasterPlusCrossBlaster,
		LineBlasterPlusTypeDestroyer,
		TwoCrossBlasters,
		CrossBlasterPlusTypeDestroyer,
		TypeDestroyer,
		TwoTypeDestroyers,
	}
}
