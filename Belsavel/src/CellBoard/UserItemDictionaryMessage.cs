/*
 * Serializable dictionary of user item records keyed by int, with no members of its own.
 */
using System;
using Belsavel.Core.Protobuf;

namespace Belsavel.CellBoard
{
    [Serializable]
    [ProtoContractTemplate]
    public class UserItemDictionaryMessage : ProtobufDictionary<int, UserItemMessage>
    {
    }
}
