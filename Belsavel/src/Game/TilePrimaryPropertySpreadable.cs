using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
	/// <summary>
	/// A spreadable: a match beside it, or a special effect on it, clears it. Each turn one spreadable
	/// takes over a neighbouring ordinary tile (see AppBoardStateSpread). It neither falls nor swaps.
	/// </summary>
	public class TilePrimaryPropertySpreadable : TilePrimaryProperty
	{
		public TilePrimaryPropertySpreadableMessage message;

		private bool _cleared;

		public static string IngredientImage()
		{
			return "boss_toss_spreadable";
		}

		public override TilePrimaryPropertyType PropertyType()
		{
			return TilePrimaryPropertyType.Spreadable;
		}

		public override void SetupWithMessage(ProtobufMessage msg)
		{
			message = (TilePrimaryPropertySpreadableMessage)msg;
		}

		protected override ProtobufMessage Message {
			get { return message; }
		}

		/// <summary>
		/// It spreads onto a neighbour holding a tile that spreadables may take over, with no chain or
		/// trap on the slot.
		/// </summary>
		public bool CanSpreadFromTo(TileSlot from, TileSlot to)
		{
			if (to == null || to.TileObject == null || to.TileObject.PrimaryProperty == null) {
				return false;
			}
			if (to.properties.ContainsKey(TileSlotPropertyType.Chain) || to.properties.ContainsKey(TileSlotPropertyType.Trapped)) {
				return false;
			}
			return to.TileObject.PrimaryProperty.AffectedBySpreadable() && from.AffectsAdjacentMatch(to);
		}

		public override bool UpdateWithMatch(Tile t, MatchedTiles match, float delay)
		{
			_cleared = true;
			return true;
		}

		public override void UpdateWithAdjacentMatch(Tile t, float delay)
		{
			_cleared = true;
		}

		public override bool CanBeRemoved() { return _cleared; }
		public override bool CanFall() { return false; }
		public override bool CanBeSwapped() { return false; }
		public override bool AffectedByAdjacentMatch(TileSlot slot = null) { return true; }
		public override bool AffectedBySplitter() { return false; }
		public override bool AffectedBySpreadable() { return false; }
	}
}
