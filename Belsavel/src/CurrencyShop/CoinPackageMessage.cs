using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.CurrencyShop
{
    /// <summary>
    /// A coin package offered in the currency shop.
    /// </summary>
    [Serializable, ProtoContract]
    public class CoinPackageMessage : ProtobufMessage
    {
    }
}
