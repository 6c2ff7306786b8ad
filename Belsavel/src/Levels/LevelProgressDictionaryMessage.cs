/*
 * Holds level progress as a protobuf-serializable dictionary from int keys to objects, exposing
 * itself through LevelProgressDictionary.
 */
using Belsavel.Core.Protobuf;

namespace Belsavel.Levels {
    [ProtoContractTemplate(true)]
    public class LevelProgressDictionaryMessage : ProtobufDictionary<int, object>, ILevelProgressDictionaryMessage {
        public LevelProgressDictionaryMessage() {
        }

        public LevelProgressDictionaryMessage LevelProgressDictionary {
            get { return this; }
        }
    }
}
