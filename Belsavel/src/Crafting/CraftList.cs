using Belsavel.Core;

namespace Belsavel.Crafting
{
	/// <summary>
	/// The craft catalogue from the game context. Entries are stored untyped and cast to
	/// ICraftMessage on read.
	/// </summary>
	public class CraftList : GameContextModel<CraftDictionaryMessage, CraftList>
	{
		/// <summary>
		/// Null for an unknown craft id, so callers can test the result.
		/// </summary>
		public ICraftMessage this[int craftId]
		{
			get { return LoadById(craftId); }
		}

		public bool ContainsKey(int craftId)
		{
			return Data != null && Data.data != null && Data.data.ContainsKey(craftId);
		}

		public ICraftMessage LoadById(int craftId)
		{
			if (!ContainsKey(craftId))
			{
				return null;
			}
			return (ICraftMessage)Data.data[craftId];
		}
	}
}
