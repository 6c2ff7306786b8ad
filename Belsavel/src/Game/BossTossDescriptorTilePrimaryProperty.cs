/*
 * Describes a tile primary property that a boss can throw, holding one configured property as a
 * template. It is built from a full property message, or from a property type plus the boss's
 * per-type layer counts. Each application gives the target slot's tile a property made from a copy
 * of the template's message. Slot checks are left to the board, and splitters report how many
 * pieces they can produce.
 */
using UnityEngine;
using Belsavel.Core;
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
public class BossTossDescriptorTilePrimaryProperty : IBossTossDescriptor
{
	private ITilePrimaryProperty _property;

	public string ImageName { get; set; }

	/// <summary>
	/// Only Breakable is handled; for any other type _property and ImageName stay unset.
	/// </summary>
	public BossTossDescriptorTilePrimaryProperty(TilePrimaryPropertyMessage message, GoalBossMessage bossMessage)
	{
		switch (message.type)
		{
		case TilePrimaryPropertyType.Breakable:
			_property = new TilePrimaryPropertyBreakable();
			_property.SetupWithMessage(message.breakable);
			ImageName = message.breakable.BossTossImage();
			break;
		}
	}

	public BossTossDescriptorTilePrimaryProperty(TilePrimaryPropertyType tilePrimaryPropertyType, GoalBossMessage bossMessage)
	{
		switch (tilePrimaryPropertyType)
		{
		case TilePrimaryPropertyType.Breakable:
		{
			TilePrimaryPropertyBreakableMessage tilePrimaryPropertyBreakableMessage = new TilePrimaryPropertyBreakableMessage();
			// Counts are looked up by the enum's int value; a missing key yields 0.
			tilePrimaryPropertyBreakableMessage.count = bossMessage.tilePropertyLayerCounts.data.GetValueOrDefault((int)tilePrimaryPropertyType);
			_property = new TilePrimaryPropertyBreakable();
			_property.SetupWithMessage(tilePrimaryPropertyBreakableMessage);
			ImageName = tilePrimaryPropertyBreakableMessage.BossTossImage();
			break;
		}
		case TilePrimaryPropertyType.Splitter:
		{
			TilePrimaryPropertySplitterMessage tilePrimaryPropertySplitterMessage = new TilePrimaryPropertySplitterMessage();
			// Hitpoints are clamped to 1..3: a missing entry (0) gives 1 and 5 gives 3.
			tilePrimaryPropertySplitterMessage.hitpoints = Mathf.Clamp(bossMessage.tilePropertyLayerCounts.data.GetValueOrDefault((int)tilePrimaryPropertyType), 1, 3);
			_property = new TilePrimaryPropertySplitter();
			_property.SetupWithMessage(tilePrimaryPropertySplitterMessage);
			ImageName = tilePrimaryPropertySplitterMessage.BossTossImage();
			break;
		}
		case TilePrimaryPropertyType.Spreadable:
		{
			TilePrimaryPropertySpreadableMessage message = new TilePrimaryPropertySpreadableMessage();
			_property = new TilePrimaryPropertySpreadable();
			_property.SetupWithMessage(message);
			// The spreadable image comes from the class, not from the message.
			ImageName = TilePrimaryPropertySpreadable.IngredientImage();
			break;
		}
		}
	}

	public TilePrimaryPropertyType PropertyType()
	{
		return _property.PropertyType();
	}

	public void ApplyToSlot(TileSlot slot)
	{
		// Every slot this descriptor is applied to gets its own property, made from a copy of the
		// message, which holds the property's state (a breakable's layers left).
		TilePrimaryPropertyMessage copy = ProtobufMessage.Deserialize<TilePrimaryPropertyMessage>(_property.MessageCopy().Serialize());
		slot.TileObject.PrimaryProperty = TilePrimaryPropertyFactory.PropertyForMessage(copy);
	}

	/// <summary>
	/// The board decides validity, given the level's entrances and this descriptor.
	/// </summary>
	public bool IsValidSlot(AppBoardController boardController, TileSlot slot)
	{
		AppPuzzleBoard appPuzzleBoard = boardController.Board;
		if (!appPuzzleBoard.SlotIsValidBossTarget(slot, boardController.levelState.entrances, this))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// A splitter reports its template's PotentialPieces; every other type counts as one.
	/// </summary>
	public int PotentialCount()
	{
		if (PropertyType() == TilePrimaryPropertyType.Splitter)
		{
			TilePrimaryPropertySplitter obj = _property as TilePrimaryPropertySplitter;
			return obj.PotentialPieces;
		}
		return 1;
	}
}
}
