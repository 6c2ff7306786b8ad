using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
	/// <summary>
	/// A property of a board slot, independent of the tile on it. By default it has one layer and does
	/// not stop the tile from moving; a property affected by matches loses a layer to each match on its
	/// slot and goes with its last layer.
	/// </summary>
	public class TileSlotProperty
	{
		public TileSlotPropertyType type;
		public ProtobufMessage message;
		public int count = 1;

		public TileSlotProperty(TileSlotPropertyType type, ProtobufMessage message)
		{
			this.type = type;
			this.message = message;
		}

		public virtual bool BlocksSwap() { return false; }
		public virtual bool BlocksFall() { return false; }
		public virtual bool AffectedByMatch() { return false; }

		/// <summary>
		/// A match reached the slot; returns true once the property is gone.
		/// </summary>
		public virtual bool UpdateWithMatch()
		{
			if (!AffectedByMatch()) {
				return false;
			}
			count--;
			return count <= 0;
		}

		public RecipeAmountMessage RecipeAmountMessage {
			get {
				RecipeAmountMessage recipe = new RecipeAmountMessage();
				recipe.tileSlotPropertyType = type;
				return recipe;
			}
		}
	}
}
