/*
 * Serializable dictionary mapping string keys to string values, with no members of its own.
 */
using System;
using Belsavel.Core.Protobuf;

namespace Belsavel.CellBoard
{
    [Serializable]
    [ProtoContractTemplate()]
    public class CTAInfoMessage : ProtobufDictionary<string, string>
    {
    }
}
