/*
 * Secondary tile property kinds. None, at 0, is the only member.
 */
namespace Belsavel.Game
{
	public enum TileSecondaryPropertyType
	{
		None = 0,
	}
}
