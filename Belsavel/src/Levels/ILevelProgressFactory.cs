/*
 * Creates a new ILevelProgressMessage.
 */
namespace Belsavel.Levels
{
	public interface ILevelProgressFactory
	{
		ILevelProgressMessage MakeLevelProgress ();
	}
}
