/*
 * Belt variants Type1 to Type6, with None at 0.
 */
namespace Belsavel.Game
{
	public enum ConveyorBeltType
	{
		None,
		Type1,
		Type2,
		Type3,
		Type4,
		Type5,
		Type6
	}
}
