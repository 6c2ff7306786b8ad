/*
 * Gives read-only access to a LevelProgressMessage.
 */
using Belsavel.Core.Protobuf;

namespace Belsavel.Levels
{
	public interface ILevelProgressMessage
	{
		LevelProgressMessage LevelProgress { get; }
	}
}
