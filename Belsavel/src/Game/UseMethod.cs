/*
 * How a boost is used: instantly (0), or by clicking and selecting a target (1).
 */
namespace Belsavel.Game
{
	public enum UseMethod
	{
		UseMethodInstant = 0,
		UseMethodClickAndSelectToUse = 1
	}
}
