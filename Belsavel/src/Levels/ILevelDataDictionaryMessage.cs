/*
 * Gives read-only access to a LevelDataDictionaryMessage.
 */
using Belsavel.Core.Protobuf;

namespace Belsavel.Levels
{
	public interface ILevelDataDictionaryMessage
	{
		LevelDataDictionaryMessage LevelDataDictionary { get; }
	}
}
