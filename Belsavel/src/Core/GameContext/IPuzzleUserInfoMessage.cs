/*
 * Gives read-only access to a PuzzleUserInfoMessage.
 */
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.GameContext
{
	public interface IPuzzleUserInfoMessage
	{
		PuzzleUserInfoMessage PuzzleUserInfo { get; }
	}
}
