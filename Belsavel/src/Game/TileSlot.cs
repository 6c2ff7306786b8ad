using System.Collections.Generic;
using UnityEngine;
using Belsavel.Puzzle;

namespace Belsavel.Game
{
	/// <summary>
	/// One slot of the puzzle board, at (X, Y) of the level's slot grid. An Empty slot holds no tile;
	/// the board's border is dug in around it.
	/// </summary>
	public class TileSlot : MonoBehaviour, ITileSlot
	{
		public enum Type
		{
			Normal,
			Empty
		}

		public int X { get; set; }
		public int Y { get; set; }

		public Type SlotType { get; set; }

		/// <summary>
		/// The slots beside this one, up, down, left and right, that are on the board.
		/// </summary>
		public List<ITileSlot> Neighbors { get; set; }

		public Tile TileObject { get; set; }

		public Dictionary<TileSlotPropertyType, TileSlotProperty> properties = new Dictionary<TileSlotPropertyType, TileSlotProperty>();

		/// <summary>
		/// The level's message for this slot; null for a slot that the level does not describe.
		/// </summary>
		public AppTileSlotMessage message;

		public bool HasTile()
		{
			return TileObject != null;
		}

		public void Reset()
		{
			if (TileObject != null) {
				TileObject.Remove(0, false, false);
			}
			TileObject = null;
			properties.Clear();
		}

		/// <summary>
		/// Slots sort by row, then by column.
		/// </summary>
		public int CompareTo(object obj)
		{
			TileSlot other = obj as TileSlot;
			if (other == null) {
				return 1;
			}
			return Y != other.Y ? Y.CompareTo(other.Y) : X.CompareTo(other.X);
		}

		public void AddProperty(TileSlotPropertyType type, TileSlotProperty property)
		{
			properties[type] = property;
		}

		public bool CanSwap()
		{
			if (TileObject == null || TileObject.PrimaryProperty == null || !TileObject.PrimaryProperty.CanBeSwapped()) {
				return false;
			}
			foreach (TileSlotProperty property in properties.Values) {
				if (property.BlocksSwap()) {
					return false;
				}
			}
			return true;
		}

		public bool CanTileFall()
		{
			if (TileObject == null || TileObject.PrimaryProperty == null || !TileObject.PrimaryProperty.CanFall()) {
				return false;
			}
			foreach (TileSlotProperty property in properties.Values) {
				if (property.BlocksFall()) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Removes the slot's tile, scoring it and counting it toward the goal when asked.
		/// </summary>
		public void DestroyTile(float delay, bool shouldScore, bool isRecipe, AppBoardController boardController)
		{
			Tile tile = TileObject;
			if (tile == null) {
				return;
			}
			if (boardController != null) {
				boardController.OnTileRemoved(tile, shouldScore, isRecipe);
			}
			tile.Remove(delay, shouldScore, isRecipe);
			TileObject = null;
		}

		public bool CanBeTargetedBySplitter()
		{
			if (SlotType == Type.Empty || (message != null && message.noSplitter)) {
				return false;
			}
			if (properties.ContainsKey(TileSlotPropertyType.Chain) || properties.ContainsKey(TileSlotPropertyType.Trapped)) {
				return false;
			}
			return TileObject == null || (TileObject.PrimaryProperty != null && TileObject.PrimaryProperty.AffectedBySplitter());
		}

		/// <summary>
		/// The combination two special tiles (or a type destroyer and any coloured tile) make when
		/// swapped together; None for every other pair.
		/// </summary>
		public SpecialSwapType SwapSpecialEffectWithSlot(TileSlot other)
		{
			SpecialTileType mine = SpecialTypeOfTile();
			SpecialTileType theirs = other.SpecialTypeOfTile();
			if (mine == SpecialTileType.None && theirs == SpecialTileType.None) {
				return SpecialSwapType.None;
			}
			if (mine == SpecialTileType.TypeDestroyer || theirs == SpecialTileType.TypeDestroyer) {
				SpecialTileType partner = mine == SpecialTileType.TypeDestroyer ? theirs : mine;
				switch (partner) {
				case SpecialTileType.TypeDestroyer:
					return SpecialSwapType.TwoTypeDestroyers;
				case SpecialTileType.RowBlaster:
				case SpecialTileType.ColumnBlaster:
					return SpecialSwapType.LineBlasterPlusTypeDestroyer;
				case SpecialTileType.CrossBlaster:
					return SpecialSwapType.CrossBlasterPlusTypeDestroyer;
				default:
					Tile partnerTile = mine == SpecialTileType.TypeDestroyer ? other.TileObject : TileObject;
					return partnerTile != null && partnerTile.TileColor >= 0 ? SpecialSwapType.TypeDestroyer : SpecialSwapType.None;
				}
			}
			if (mine == SpecialTileType.None || theirs == SpecialTileType.None) {
				return SpecialSwapType.None;
			}
			bool mineLine = mine == SpecialTileType.RowBlaster || mine == SpecialTileType.ColumnBlaster;
			bool theirsLine = theirs == SpecialTileType.RowBlaster || theirs == SpecialTileType.ColumnBlaster;
			if (mineLine && theirsLine) {
				return SpecialSwapType.TwoLineBlasters;
			}
			if (mine == SpecialTileType.CrossBlaster && theirs == SpecialTileType.CrossBlaster) {
				return SpecialSwapType.TwoCrossBlasters;
			}
			SpecialTileType line = mineLine ? mine : theirs;
			if (line == SpecialTileType.RowBlaster) {
				return SpecialSwapType.RowBlasterPlusCrossBlaster;
			}
			if (line == SpecialTileType.ColumnBlaster) {
				return SpecialSwapType.ColumnBlasterPlusCrossBlaster;
			}
			return SpecialSwapType.None;
		}

		public SpecialTileType SpecialTypeOfTile()
		{
			if (TileObject == null) {
				return SpecialTileType.None;
			}
			TilePrimaryPropertySpecial special = TileObject.PrimaryPropertyForType<TilePrimaryPropertySpecial>();
			return special == null ? SpecialTileType.None : special.SpecialType;
		}

		public bool AffectedByBoost(BonusType bonusType)
		{
			switch (bonusType) {
			case BonusType.BonusTypeTypeDestroyer:
				return TileObject != null && TileObject.TileColor >= 0;
			default:
				return !PropertiesAffectedBySpecialTileType(SpecialTileType.None).Empty();
			}
		}

		/// <summary>
		/// The tile's property, if the effect reaches it, and the slot's properties that matches wear
		/// down.
		/// </summary>
		public AffectedProperties PropertiesAffectedBySpecialTileType(SpecialTileType specialTileType)
		{
			AffectedProperties affected = new AffectedProperties();
			if (TileObject != null && TileObject.PrimaryProperty != null && TileObject.PrimaryProperty.AffectedBySpecialTileType(specialTileType)) {
				affected.primaryProperty = TileObject.PrimaryProperty;
			}
			foreach (TileSlotProperty property in properties.Values) {
				if (property.AffectedByMatch()) {
					affected.slotProperties.Add(property);
				}
			}
			return affected;
		}

		/// <summary>
		/// A match on this slot reaches a neighbour unless a wall stands between them.
		/// </summary>
		public bool AffectsAdjacentMatch(TileSlot neighbor)
		{
			if (neighbor.Y == Y) {
				TileSlot left = neighbor.X < X ? neighbor : this;
				return !left.properties.ContainsKey(TileSlotPropertyType.WallRight);
			}
			TileSlot lower = neighbor.Y > Y ? neighbor : this;
			return !lower.properties.ContainsKey(TileSlotPropertyType.WallTop);
		}

		public bool AffectedByAdjacentMatch()
		{
			return TileObject != null && TileObject.PrimaryProperty != null && TileObject.PrimaryProperty.AffectedByAdjacentMatch(this);
		}
	}
}
