using System.Collections.Generic;
using UnityEngine;
using Belsavel.Core.Protobuf;
using Belsavel.ParticleSystem;

namespace Belsavel.Game
{
	/// <summary>
	/// What the primary properties share. By default a tile falls, can be swapped, matches nothing,
	/// goes when a match or a special effect reaches it, and is left alone by matches beside it.
	/// </summary>
	public abstract class TilePrimaryProperty : ITilePrimaryProperty
	{
		protected Tile _tile;

		public abstract TilePrimaryPropertyType PropertyType();

		public abstract void SetupWithMessage(ProtobufMessage msg);

		/// <summary>
		/// The property's own message (TilePrimaryPropertyColoredMessage, …).
		/// </summary>
		protected abstract ProtobufMessage Message { get; }

		/// <summary>
		/// The tile's colour, or -1 for a tile without one.
		/// </summary>
		public virtual int TileColor {
			get { return -1; }
		}

		public virtual List<ParticleDescriptor> RemovalParticles {
			get {
				List<ParticleDescriptor> particles = new List<ParticleDescriptor>();
				particles.Add(new ParticleDescriptor("tile_removal_" + PropertyType().ToString().ToLowerInvariant(), 0.5f));
				return particles;
			}
		}

		public virtual RecipeAmountMessage RecipeAmountMessage {
			get {
				RecipeAmountMessage recipe = new RecipeAmountMessage();
				recipe.tilePrimaryPropertyType = PropertyType();
				recipe.subType = TileColor < 0 ? 0 : TileColor;
				return recipe;
			}
		}

		/// <summary>
		/// The prefab of the tile's look.
		/// </summary>
		public virtual string PrefabName()
		{
			return "Tiles/" + PropertyType() + (TileColor < 0 ? "" : "_" + TileColor);
		}

		public virtual void SetupGameObject(Tile parent, ITileProperty previousPrimaryProperty)
		{
			_tile = parent;
			parent.gameObject.name = "Tile " + PrefabName();
		}

		public virtual void DestroyGameObject(bool shouldScore, bool isRecipe)
		{
			_tile = null;
		}

		public ProtobufMessage MessageCopy()
		{
			TilePrimaryPropertyMessage copy = new TilePrimaryPropertyMessage();
			copy.SetProperty(PropertyType(), Message);
			return copy;
		}

		public virtual bool UpdateWithMatch(Tile t, MatchedTiles match, float delay)
		{
			return true;
		}

		public virtual void UpdateWithAdjacentMatch(Tile t, float delay)
		{
		}

		public virtual bool CanBeRemoved() { return true; }
		public virtual bool CanFall() { return true; }
		public virtual bool CanBeSwapped() { return true; }
		public virtual bool CanMatchWith(Tile t) { return false; }
		public virtual bool AffectedBySpecialTileType(SpecialTileType specialTileType) { return true; }
		public virtual bool AffectedBySpecialSwapType(SpecialSwapType swapType) { return true; }
		public virtual bool Reshufflable() { return false; }
		public virtual bool AffectedByAdjacentMatch(TileSlot slot = null) { return false; }
		public virtual bool CanBeStackedWithSlotProperty(TileSlotPropertyType slotType) { return true; }
		public virtual bool AffectedByPinata() { return true; }
		public virtual bool AffectedBySplitter() { return true; }
		public virtual bool AffectedBySpreadable() { return true; }
		public virtual bool PrioritizedByFirework() { return false; }
		public virtual bool AffectUnderlyingSlotOnMatch() { return true; }
	}
}
