using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
	/// <summary>
	/// Makes the slot property of a type from its message. Walls and drop targets keep only their
	/// message: walls stop matches and spreading across them, drop targets collect ingredients.
	/// </summary>
	public static class TileSlotPropertyFactory
	{
		public static TileSlotProperty TileSlotPropertyForProtobufMessage(TileSlotPropertyType type, ProtobufMessage message)
		{
			switch (type) {
			case TileSlotPropertyType.Glass:
				return new TileSlotPropertyGlass((message as TileSlotPropertyGlassMessage) ?? new TileSlotPropertyGlassMessage());
			case TileSlotPropertyType.Trapped:
				return new TileSlotPropertyTrapped((message as TileSlotPropertyTrappedMessage) ?? new TileSlotPropertyTrappedMessage());
			case TileSlotPropertyType.Chain:
				return new TileSlotPropertyChain((message as TileSlotPropertyChainMessage) ?? new TileSlotPropertyChainMessage());
			default:
				return new TileSlotProperty(type, message);
			}
		}

		/// <summary>
		/// The message of a type in a slot's properties message.
		/// </summary>
		public static ProtobufMessage MessageForType(TileSlotPropertiesMessage properties, TileSlotPropertyType type)
		{
			switch (type) {
			case TileSlotPropertyType.Glass: return properties.glass;
			case TileSlotPropertyType.Trapped: return properties.trapped;
			case TileSlotPropertyType.WallRight: return properties.wallRight;
			case TileSlotPropertyType.WallTop: return properties.wallTop;
			case TileSlotPropertyType.Chain: return properties.chain;
			default: return null;
			}
		}
	}
}
