/*
 * Glass kinds with explicit values 0 to 4, where None is 0.
 */
namespace Belsavel.Game
{
	public enum GlassType
	{
		None = 0,
		Blank = 1,
		Square = 2,
		Rectangle = 3,
		Special = 4,
	}
}
