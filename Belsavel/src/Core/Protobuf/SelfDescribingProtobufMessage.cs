using ProtoBuf;

namespace Belsavel.Core.Protobuf
{
	/// <summary>
	/// Wraps a message with its full type name, so that a receiver can tell the message type and
	/// read the bytes back. Used to piggyback queued change events on requests.
	/// </summary>
	[ProtoContract]
	public class SelfDescribingProtobufMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public string messageType;
		[ProtoMember(2)]
		public byte[] message;

		public SelfDescribingProtobufMessage() {}

		public SelfDescribingProtobufMessage(ISerializableByteArray message)
		{
			messageType = message.GetType().FullName;
			this.message = message.Serialize();
		}

		/// <summary>
		/// A new instance of the named type, filled from the wrapped bytes.
		/// </summary>
		public ISerializableByteArray GetMessage()
		{
			var type = typeof(SelfDescribingProtobufMessage).Assembly.GetType(messageType, true);
			var result = (ISerializableByteArray)System.Activator.CreateInstance(type, true);
			result.Deserialize(message ?? new byte[0]);
			return result;
		}
	}
}
