namespace Belsavel.Game
{
	/// <summary>
	/// Glass under a tile: each match on the slot breaks a layer. Glass levels are won by breaking all
	/// of it.
	/// </summary>
	public class TileSlotPropertyGlass : TileSlotProperty
	{
		public TileSlotPropertyGlass(TileSlotPropertyGlassMessage message) : base(TileSlotPropertyType.Glass, message)
		{
			count = message.count < 1 ? 1 : message.count;
		}

		public override bool AffectedByMatch() { return true; }
	}
}
