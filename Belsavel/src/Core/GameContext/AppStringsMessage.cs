using System;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.GameContext
{
    /// <summary>
    /// The game's texts, keyed by string id.
    /// </summary>
    [Serializable]
    [ProtoContractTemplate]
    public class AppStringsMessage : ProtobufDictionary<string, string>
    {
        public AppStringsMessage() {}
    }
}
