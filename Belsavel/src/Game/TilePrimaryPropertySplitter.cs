using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
	/// <summary>
	/// A splitter: a match beside it, or a special effect on it, sets it splitting; the Splitting
	/// state then removes it and throws two splitters one hitpoint smaller onto other slots.
	/// </summary>
	public class TilePrimaryPropertySplitter : TilePrimaryProperty
	{
		public TilePrimaryPropertySplitterMessage message;

		/// <summary>
		/// How much the splitter counts for its recipe when it goes; 1 unless it could not scatter.
		/// </summary>
		public int collectionAmount;

		private bool _splitting;
		private bool _markedForRemoval;

		public static string GetMaterialForSize(int size)
		{
			return "splitter_material_" + size;
		}

		/// <summary>
		/// The tiles a splitter of these hitpoints ends as: itself and, while it has hitpoints to
		/// spare, two pieces each one smaller.
		/// </summary>
		public int PotentialPieces {
			get { return (1 << message.hitpoints) - 1; }
		}

		public override TilePrimaryPropertyType PropertyType()
		{
			return TilePrimaryPropertyType.Splitter;
		}

		public override void SetupWithMessage(ProtobufMessage msg)
		{
			message = (TilePrimaryPropertySplitterMessage)msg;
			if (message.hitpoints < 1) {
				message.hitpoints = 1;
			}
		}

		protected override ProtobufMessage Message {
			get { return message; }
		}

		public override string PrefabName()
		{
			return "Tiles/" + GetMaterialForSize(message.hitpoints);
		}

		public bool IsSplitting()
		{
			return _splitting && !_markedForRemoval;
		}

		public void MarkForRemoval()
		{
			_markedForRemoval = true;
			_splitting = false;
		}

		public override bool UpdateWithMatch(Tile t, MatchedTiles match, float delay)
		{
			if (!_markedForRemoval) {
				_splitting = true;
			}
			return true;
		}

		public override void UpdateWithAdjacentMatch(Tile t, float delay)
		{
			_splitting = true;
		}

		public override RecipeAmountMessage RecipeAmountMessage {
			get {
				RecipeAmountMessage recipe = base.RecipeAmountMessage;
				recipe.amount = collectionAmount > 0 ? collectionAmount : 1;
				return recipe;
			}
		}

		public override bool CanBeRemoved() { return _markedForRemoval; }
		public override bool CanFall() { return false; }
		public override bool CanBeSwapped() { return false; }
		public override bool AffectedByAdjacentMatch(TileSlot slot = null) { return true; }
		public override bool AffectedBySplitter() { return false; }
		public override bool AffectedBySpreadable() { return false; }
	}
}
