using System.Collections.Generic;

namespace Belsavel.Game
{
	/// <summary>
	/// The properties of a slot (its tile's primary property and its slot properties) that an effect
	/// would act on.
	/// </summary>
	public class AffectedProperties
	{
		public ITilePrimaryProperty primaryProperty;
		public List<TileSlotProperty> slotProperties = new List<TileSlotProperty>();

		public bool Empty()
		{
			return primaryProperty == null && slotProperties.Count == 0;
		}
	}
}
