/*
 * A purchasable currency shop entry. It has display data, an integer price and a price string,
 * product identifiers and type, and a Purchase method. Purchase reports through string success and
 * error callbacks or a cancel callback.
 */
using System;
using Belsavel.Shop;

namespace Belsavel.CurrencyShop
{
    public interface ICurrencyShopItem
    {
        string Name { get; }
        int Price { get; }
        string PriceString { get; }
        int RewardAmount { get; }
        int ItemId { get; }
        int Discount { get; }
        string ProductId { get; }
        StoreProductType ProductType { get; }
        string Image { get; }
        void Purchase(Action<string> successCallback, Action<string> errorCallback, Action cancelCallback);
    }
}
