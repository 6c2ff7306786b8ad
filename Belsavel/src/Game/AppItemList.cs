/*
 * Game item list holding AppItemMessage entries that callers fetch by id.
 */
using Belsavel.Items;


namespace Belsavel.Game
{
	public class AppItemList : BaseItemList<AppItemMessage, AppItemList>
	{
	}
}
