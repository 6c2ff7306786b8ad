/*
 * Describes an API request as a settable RequestMessage that also converts to and from byte
 * arrays.
 */
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.API
{
	public interface IAPIRequest : ISerializableByteArray
	{
        RequestMessage RequestMessage { get; set; }
	}
}
