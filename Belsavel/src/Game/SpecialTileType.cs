/*
 * Special tile kinds. None is 0 and the rest count up from 1.
 */
namespace Belsavel.Game
{
	public enum SpecialTileType
	{
		None = 0,

		Firework,
		RowBlaster,
		ColumnBlaster,
		CrossBlaster,
		TypeDestroyer
	}
}
