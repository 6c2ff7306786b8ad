/*
 * Gives read-only access to a UserInfoMessage.
 */
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.GameContext
{
	public interface IUserInfoMessage
	{
		UserInfoMessage UserInfo { get; }
	}
}
