using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
	/// <summary>
	/// An ingredient to bring down: it matches nothing and special effects pass it by; it is collected
	/// when it reaches a drop target or the bottom of its column (see AppBoardStateFalling).
	/// </summary>
	public class TilePrimaryPropertyDropIngredient : TilePrimaryProperty
	{
		public TilePrimaryPropertyDropIngredientMessage message;

		private bool _collected;

		public override TilePrimaryPropertyType PropertyType()
		{
			return TilePrimaryPropertyType.DropIngredient;
		}

		public override void SetupWithMessage(ProtobufMessage msg)
		{
			message = (TilePrimaryPropertyDropIngredientMessage)msg;
		}

		protected override ProtobufMessage Message {
			get { return message; }
		}

		public void Collect()
		{
			_collected = true;
		}

		public override bool UpdateWithMatch(Tile t, MatchedTiles match, float delay)
		{
			return false;
		}

		public override bool CanBeRemoved() { return _collected; }
		public override bool AffectedBySpecialTileType(SpecialTileType specialTileType) { return false; }
		public override bool AffectedBySpecialSwapType(SpecialSwapType swapType) { return false; }
		public override bool AffectedBySplitter() { return false; }
		public override bool AffectedBySpreadable() { return false; }
		public override bool AffectUnderlyingSlotOnMatch() { return false; }
	}
}
