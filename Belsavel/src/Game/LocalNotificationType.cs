/*
 * Local notification kinds with explicit values 0 to 2.
 */
namespace Belsavel.Game
{
	public enum LocalNotificationType
	{
		None = 0,
		EnergyRefilled = 1,
		Lapsed = 2,
	}
}
