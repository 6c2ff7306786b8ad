/*
 * Holds level data as a protobuf-serializable dictionary from int keys to objects, exposing itself
 * through LevelDataDictionary.
 */
using Belsavel.Core.Protobuf;

namespace Belsavel.Levels {
    [ProtoContractTemplate(true)]
    public class LevelDataDictionaryMessage : ProtobufDictionary<int, object>, ILevelDataDictionaryMessage {
        public LevelDataDictionaryMessage() {
        }

        public LevelDataDictionaryMessage LevelDataDictionary {
            get { return this; }
        }
    }
}
