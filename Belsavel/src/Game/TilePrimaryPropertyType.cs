/*
 * Primary tile property kinds. None is 0 and the others count up from 1.
 */
namespace Belsavel.Game
{
	public enum TilePrimaryPropertyType
	{
		None = 0,

		Colored,
		Special,
		DropIngredient,
		Deadweight,
		Breakable,
		Chargeable,
		Pinata,
		Splitter,
		Spreadable
	}
}
