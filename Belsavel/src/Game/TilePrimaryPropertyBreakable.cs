using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
	/// <summary>
	/// A block with layers: every match beside it, or special effect on it, breaks one layer; it goes
	/// with its last one. It neither falls nor swaps.
	/// </summary>
	public class TilePrimaryPropertyBreakable : TilePrimaryProperty
	{
		public TilePrimaryPropertyBreakableMessage message;

		public override TilePrimaryPropertyType PropertyType()
		{
			return TilePrimaryPropertyType.Breakable;
		}

		public override void SetupWithMessage(ProtobufMessage msg)
		{
			message = (TilePrimaryPropertyBreakableMessage)msg;
			if (message.count < 1) {
				message.count = 1;
			}
		}

		protected override ProtobufMessage Message {
			get { return message; }
		}

		public override string PrefabName()
		{
			return "Tiles/Breakable_" + message.count;
		}

		public override bool UpdateWithMatch(Tile t, MatchedTiles match, float delay)
		{
			message.count--;
			return true;
		}

		public override void UpdateWithAdjacentMatch(Tile t, float delay)
		{
			message.count--;
		}

		public override bool CanBeRemoved() { return message.count <= 0; }
		public override bool CanFall() { return false; }
		public override bool CanBeSwapped() { return false; }
		public override bool AffectedByAdjacentMatch(TileSlot slot = null) { return true; }
		public override bool AffectedBySplitter() { return false; }
		public override bool AffectedBySpreadable() { return false; }
	}
}
