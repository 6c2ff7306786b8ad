/*
 * Gives read-only access to a LevelProgressDictionaryMessage.
 */
using Belsavel.Core.Protobuf;

namespace Belsavel.Levels
{
	public interface ILevelProgressDictionaryMessage
	{
		LevelProgressDictionaryMessage LevelProgressDictionary { get; }
	}
}
