/*
 * Wraps an array of change events for storage. The constructor wraps each event in a
 * SelfDescribingProtobufMessage, and GetChangeEventList unwraps each one and casts it back to
 * IChangeEvent in the same order.
 */
using Belsavel.Core.Protobuf;
using System;
using ProtoBuf;

namespace Belsavel.Core.ChangeEvents
{
    /// <summary>
    /// The cached change events, each kept with its type name so it can be read back as itself.
    /// </summary>
    [Serializable, ProtoContract]
    public class ChangeEventMessageList : ProtobufMessage
    {
        [ProtoMember(1)]
        public SelfDescribingProtobufMessage[] changeEvents;

        public ChangeEventMessageList() {}

        public ChangeEventMessageList(IChangeEvent[] changeEvents)
        {
            this.changeEvents = new SelfDescribingProtobufMessage[changeEvents.Length];
            for (int i = 0; i < changeEvents.Length; i++)
            {
                this.changeEvents[i] = new SelfDescribingProtobufMessage(changeEvents[i]);
            }
        }

        public IChangeEvent[] GetChangeEventList()
        {
            // A list built by the parameterless constructor, or read from data with no events, has
            // a null array. An empty array is returned instead, so callers can loop over the
            // result without a null check.
            if (changeEvents == null)
            {
                return new IChangeEvent[0];
            }
            var result = new IChangeEvent[changeEvents.Length];
            for (int i = 0; i < changeEvents.Length; i++)
            {
                result[i] = (IChangeEvent)changeEvents[i].GetMessage();
            }
            return result;
        }
    }
}
