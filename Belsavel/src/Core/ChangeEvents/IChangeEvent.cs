/*
 * A change event that carries a ChangeEventMessage and serializes to and from bytes.
 */
using Belsavel.Core;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.ChangeEvents
{
	public interface IChangeEvent : ISerializableByteArray
	{
		ChangeEventMessage ChangeEventMessage { get; }
	}
}
