/*
 * Drop ingredient variants Type1 to Type4, with None at 0.
 */
namespace Belsavel.Game
{
	public enum DropIngredientType
	{
		None,
		Type1,
		Type2,
		Type3,
		Type4
	}
}
