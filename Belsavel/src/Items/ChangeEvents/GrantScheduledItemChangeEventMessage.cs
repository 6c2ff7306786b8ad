/*
 * A protobuf-serializable change event recording that one schedule granted a quantity of one item
 * at one threshold, with fields 2 to 5 set in constructor order. The four-argument constructor
 * creates a fresh ChangeEventMessage for required field 1. The parameterless constructor leaves
 * that property null until deserialization fills it.
 */
using System;
using ProtoBuf;
using Belsavel.Core;
using Belsavel.Core.Protobuf;
using Belsavel.Core.ChangeEvents;

namespace Belsavel.Items.ChangeEvents
{
    [Serializable]
    [ProtoContract]
    public class GrantScheduledItemChangeEventMessage : ProtobufMessage, IChangeEvent, ISerializableByteArray
    {
        [ProtoMember(1, Name = "changeEventMessage", IsRequired = true)]
        public ChangeEventMessage ChangeEventMessage {
            get;
            private set;
        }

        [ProtoMember(2)]
        public string scheduleKey;

        [ProtoMember(3)]
        public int thresholdId;

        [ProtoMember(4)]
        public int itemId;

        [ProtoMember(5)]
        public int quantity;

        public GrantScheduledItemChangeEventMessage() {}
        public GrantScheduledItemChangeEventMessage(string scheduleKey, int thresholdId, int itemId, int quantity) {
            this.ChangeEventMessage = new ChangeEventMessage();
            this.scheduleKey = scheduleKey;
            this.thresholdId = thresholdId;
            this.itemId = itemId;
            this.quantity = quantity;
        }
    }

}
