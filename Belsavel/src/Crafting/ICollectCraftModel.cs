/*
 * Collects a craft and returns a success flag.
 */
namespace Belsavel.Crafting
{
	public interface ICollectCraftModel
	{
		bool CollectCraft();
	}
}
