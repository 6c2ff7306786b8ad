/*
 * Serializable dictionary from int keys to values typed as object, with no members of its own.
 */
using System;
using Belsavel.Core.Protobuf;

namespace Belsavel.CellBoard
{
    [Serializable]
    [ProtoContractTemplate(isDynamic:true)]
    public class ExpansionDictionaryMessage : ProtobufDictionary<int, object>
    {
    }
}
