/*
 * Serializable dictionary of user expansion records keyed by int, with no members of its own.
 */
using System;
using Belsavel.Core.Protobuf;

namespace Belsavel.CellBoard
{
    [Serializable]
    [ProtoContractTemplate(isDynamic:false)]
    public class UserExpansionDictionaryMessage : ProtobufDictionary<int, UserExpansionMessage>
    {
    }
}
