using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
	/// <summary>
	/// Each tile keeps one primary property and may also have secondary ones.
	/// </summary>
	public interface ITileProperty
	{
		RecipeAmountMessage RecipeAmountMessage { get; }
		void SetupWithMessage(ProtobufMessage msg);
		void SetupGameObject(Tile parent, ITileProperty previousPrimaryProperty);
		/// <summary>
		/// shouldScore and isRecipe control whether removing the tile adds score and counts toward
		/// a recipe goal.
		/// </summary>
		void DestroyGameObject(bool shouldScore, bool isRecipe);
		ProtobufMessage MessageCopy();

		/// <summary>
		/// Returns whether the match changed the tile; delay offsets the timing of the visual
		/// effect.
		/// </summary>
		bool UpdateWithMatch(Tile t, MatchedTiles match, float delay);
		void UpdateWithAdjacentMatch(Tile t, float delay);
		bool CanBeRemoved();
		bool CanFall();
		bool CanBeSwapped();
		bool CanMatchWith(Tile t);
		bool AffectedBySpecialTileType(SpecialTileType specialTileType);
		bool AffectedBySpecialSwapType(SpecialSwapType swapType);
		bool Reshufflable();
		/// <summary>
		/// The slot argument is optional and lets the answer depend on where the match happened.
		/// </summary>
		bool AffectedByAdjacentMatch(TileSlot slot = null);
		bool CanBeStackedWithSlotProperty(TileSlotPropertyType slotType);
		bool AffectedByPinata();
		bool AffectedBySplitter();
		bool AffectedBySpreadable();
		bool PrioritizedByFirework();

		/// <summary>
		/// Does some match happening on this tile affect the underlying slot or
		/// does some property of the slot remain independent of the tile on top.
		/// </summary>
		bool AffectUnderlyingSlotOnMatch();
	}
}
