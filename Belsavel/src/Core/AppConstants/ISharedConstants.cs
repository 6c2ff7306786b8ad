/*
 * Gives read-only access to a SharedConstantsMessage.
 */
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.AppConstants
{
	public interface ISharedConstants
	{
		SharedConstantsMessage SharedConstants { get; }
	}
}
