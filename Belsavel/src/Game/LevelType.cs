/*
 * Level kinds. Recipe is 0, followed by Boss, Drop and Glass.
 */
namespace Belsavel.Game
{
	public enum LevelType
	{
		Recipe = 0,
		Boss,
		Drop,
		Glass
	}
		
}
