using ProtoBuf;
using Belsavel.Core.Protobuf;
namespace Belsavel.Core.ChangeEvents
{
	/**
     * Wraps a change event that rolled loot and carries the ids of the dropped loot
     * along with it to the server.
     */
    [ProtoContract]
	public class LootChangeEventMessage : ProtobufMessage, IChangeEvent, ISerializableByteArray
	{
        [ProtoMember(1, IsRequired=true, Name="changeEventMessage")]
	    public ChangeEventMessage ChangeEventMessage { get; private set; }

        [ProtoMember(2, IsRequired=true)]
	    public Belsavel.Core.Protobuf.SelfDescribingProtobufMessage wrappedChangeEventMessage { get; set; }

        [ProtoMember(3)]
		public Belsavel.Core.Protobuf.IntToIntDictionaryMessage lootDropIds;

	    public LootChangeEventMessage()
        {}

        /// <summary>
        /// ChangeEventMessage is new and empty, and lootDropIds stays unset.
        /// </summary>
        public LootChangeEventMessage(IChangeEvent message)
        {
            wrappedChangeEventMessage = new SelfDescribingProtobufMessage(message);
            this.ChangeEventMessage = new ChangeEventMessage();
        }
    }
}
