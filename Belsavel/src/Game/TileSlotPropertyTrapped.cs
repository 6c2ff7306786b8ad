namespace Belsavel.Game
{
	/// <summary>
	/// A trap holding the slot's tile in place: it can neither swap nor fall until every layer of the
	/// trap is broken by matches on the slot.
	/// </summary>
	public class TileSlotPropertyTrapped : TileSlotProperty
	{
		public TileSlotPropertyTrapped(TileSlotPropertyTrappedMessage message) : base(TileSlotPropertyType.Trapped, message)
		{
			count = message.count < 1 ? 1 : message.count;
		}

		public override bool BlocksSwap() { return true; }
		public override bool BlocksFall() { return true; }
		public override bool AffectedByMatch() { return true; }
	}
}
