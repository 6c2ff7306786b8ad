/*
 * Gives read-only access to a base CoinPackageMessage.
 */
using Belsavel.Core.Protobuf;

namespace Belsavel.CurrencyShop
{
    public interface ICoinPackageMessage
    {
        CoinPackageMessage BaseCoinPackage { get; }
    }
}
