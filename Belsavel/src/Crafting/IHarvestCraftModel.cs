/*
 * Harvests a craft and returns a success flag. As an IErrorTracker it also exposes an ErrorCode.
 */
using Belsavel.ErrorHandling;

namespace Belsavel.Crafting
{
	public interface IHarvestCraftModel : IErrorTracker
	{
		bool HarvestCraft();
	}
}
