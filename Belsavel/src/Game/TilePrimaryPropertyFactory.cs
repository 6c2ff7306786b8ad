/*
 * Turns a serialized primary property message into a working property object. The type tag picks
 * the concrete class, and that class's SetupWithMessage receives the matching sub-message. When
 * the sub-message is missing, a freshly constructed one takes its place, so a message that holds
 * only a type still gives a usable property. Any type without its own case falls back to a
 * coloured tile.
 */
using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// Makes the primary property a tile message describes. Kinds this game does not place yet
	/// (deadweight, chargeable, pinata) come as ordinary tiles of the first colour.
	/// </summary>
	public static class TilePrimaryPropertyFactory
	{
		public static ITilePrimaryProperty PropertyForMessage(TilePrimaryPropertyMessage message)
		{
			ITilePrimaryProperty property;
			switch (message.type) {
			case TilePrimaryPropertyType.Special:
				property = new TilePrimaryPropertySpecial();
				property.SetupWithMessage(message.special ?? new TilePrimaryPropertySpecialMessage());
				break;
			case TilePrimaryPropertyType.DropIngredient:
				property = new TilePrimaryPropertyDropIngredient();
				property.SetupWithMessage(message.dropIngredient ?? new TilePrimaryPropertyDropIngredientMessage());
				break;
			// A null sub-message gets its defaults evened out by setup: a Breakable whose
			// breakable field is null starts with count 0, and SetupWithMessage raises that to 1.
			case TilePrimaryPropertyType.Breakable:
				property = new TilePrimaryPropertyBreakable();
				property.SetupWithMessage(message.breakable ?? new TilePrimaryPropertyBreakableMessage());
				break;
			case TilePrimaryPropertyType.Splitter:
				property = new TilePrimaryPropertySplitter();
				property.SetupWithMessage(message.splitter ?? new TilePrimaryPropertySplitterMessage());
				break;
			case TilePrimaryPropertyType.Spreadable:
				property = new TilePrimaryPropertySpreadable();
				property.SetupWithMessage(message.spreadable ?? new TilePrimaryPropertySpreadableMessage());
				break;
			case TilePrimaryPropertyType.Colored:
				property = new TilePrimaryPropertyColored();
				property.SetupWithMessage(message.colored ?? new TilePrimaryPropertyColoredMessage());
				break;
			// The fallback always builds a new coloured message, so it ignores the message's own
			// colored field even when that field is set.
			default:
				Debug.LogWarning("Tile property " + message.type + " is placed as an ordinary tile");
				property = new TilePrimaryPropertyColored();
				property.SetupWithMessage(new TilePrimaryPropertyColoredMessage());
				break;
			}
			return property;
		}
	}
}
