/*
 * Gives read-only access to a base EntityMessage.
 */
using Belsavel.Core.Protobuf;

namespace Belsavel.Items
{
	public interface IEntityMessage
	{
		EntityMessage BaseEntity { get; }
	}
}
