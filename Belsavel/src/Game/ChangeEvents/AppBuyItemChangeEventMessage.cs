/*
 * Serializes as protobuf. Field 1 is the shared change event header and must be present. The item
 * id, quantity, quantity type and end-game bundle id follow as fields 2 to 5.
 */
using ProtoBuf;

namespace Belsavel.Game.ChangeEvents
{
    /// <summary>
    /// Change event buying a quantity of an item with favor.
    /// </summary>
    [ProtoContract]
    public class AppBuyItemChangeEventMessage
    : Belsavel.Core.Protobuf.ProtobufMessage
    , Belsavel.Core.ChangeEvents.IChangeEvent
    {
        [ProtoMember(1, IsRequired = true)]
        public Belsavel.Core.ChangeEvents.ChangeEventMessage ChangeEventMessage { get; set; }

        [ProtoMember(2)]
        public int itemId;
        [ProtoMember(3)]
        public int quantity;
        [ProtoMember(4)]
        public int itemQuantityType;
        [ProtoMember(5)]
        public int endGameBundleId;

        public AppBuyItemChangeEventMessage()
        {
            // A new message starts with an empty header object, so field 1 is set before any
            // caller fills it.
            ChangeEventMessage = new Belsavel.Core.ChangeEvents.ChangeEventMessage();
        }
    }
}
