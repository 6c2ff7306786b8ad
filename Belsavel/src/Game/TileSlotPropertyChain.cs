namespace Belsavel.Game
{
	/// <summary>
	/// A chain over the slot: its tile can neither swap nor fall, and a spreadable on it does not
	/// spread. A match on the slot breaks it.
	/// </summary>
	public class TileSlotPropertyChain : TileSlotProperty
	{
		public TileSlotPropertyChain(TileSlotPropertyChainMessage message) : base(TileSlotPropertyType.Chain, message)
		{
		}

		public override bool BlocksSwap() { return true; }
		public override bool BlocksFall() { return true; }
		public override bool AffectedByMatch() { return true; }
	}
}
