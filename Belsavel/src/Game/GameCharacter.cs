/*
 * Characters. None is 0 and Piper starts the sequence at 1.
 */
namespace Belsavel.Game
{
	public enum GameCharacter
	{
		None = 0,
		Piper = 1,
		Chloe,
		Ulf,
		Teddi,
		Rolo
	}
}
