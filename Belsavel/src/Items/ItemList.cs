/*
 * Concrete item list exposing plain IItemMessage lookups from BaseItemList.
 */
namespace Belsavel.Items
{
	public class ItemList : BaseItemList<IItemMessage,ItemList>
	{

	}
}
