/*
 * Describes a tile slot property that a boss can throw, keeping the property type and its
 * configuring message, and adds a property built from that message to each target slot.
 */
using Belsavel.Core;
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
public class BossTossDescriptorTileSlotProperty : IBossTossDescriptor
{
	private TileSlotPropertyType _propertyType;

	private ProtobufMessage _message;

	public string ImageName { get; set; }

	/// <summary>
	/// Only Trapped sets a message, with its count taken from the boss's slot-property layer counts
	/// by the enum's int value (0 if missing); other types leave _message null and ImageName unset.
	/// </summary>
	public BossTossDescriptorTileSlotProperty(TileSlotPropertyType slotPropertyType, GoalBossMessage bossMessage)
	{
		_propertyType = slotPropertyType;
		switch (_propertyType)
		{
		case TileSlotPropertyType.Trapped:
		{
			TileSlotPropertyTrappedMessage tileSlotPropertyTrappedMessage = new TileSlotPropertyTrappedMessage();
			tileSlotPropertyTrappedMessage.count = bossMessage.tileSlotPropertyLayerCounts.data.GetValueOrDefault((int)_propertyType);
			_message = tileSlotPropertyTrappedMessage;
			ImageName = tileSlotPropertyTrappedMessage.BossTossImage();
			break;
		}
		}
	}

	public TileSlotPropertyType PropertyType()
	{
		return _propertyType;
	}

	public void ApplyToSlot(TileSlot slot)
	{
		// The factory is called on every application, each time with the same stored message.
		slot.AddProperty(_propertyType, TileSlotPropertyFactory.TileSlotPropertyForProtobufMessage(_propertyType, _message));
	}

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
	/// Each slot-property throw fills one slot.
	/// </summary>
	public int PotentialCount()
	{
		return 1;
	}
}
}
