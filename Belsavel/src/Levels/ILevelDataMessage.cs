/*
 * Gives read-only access to a LevelDataMessage.
 */
using Belsavel.Core.Protobuf;

namespace Belsavel.Levels
{
	public interface ILevelDataMessage
	{
		LevelDataMessage LevelData { get; }
	}
}
