/*
 * A secondary tile property: an ITileProperty tagged with a secondary type.
 */
namespace Belsavel.Game
{
	public interface ITileSecondaryProperty : ITileProperty
	{
		TileSecondaryPropertyType PropertyType();
	}
}
