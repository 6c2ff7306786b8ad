using System;
using System.Globalization;
using Belsavel.Shop;

namespace Belsavel.CurrencyShop
{
    /// <summary>
    /// A gem (favor) package of the currency shop: a store product seen as an ICurrencyShopItem.
    /// A successful purchase reports the formatted gem amount.
    /// </summary>
    public class FavorPackage : ICurrencyShopItem
    {
        private readonly StoreProduct _product;

        public FavorPackage(StoreProduct product)
        {
            _product = product;
        }

        public string Name { get { return _product.Title; } }

        /// <summary>
        /// The store price in cents, 0 when the store gives no readable number; only used to order
        /// the packages.
        /// </summary>
        public int Price
        {
            get
            {
                decimal price;
                if (decimal.TryParse(_product.Price, NumberStyles.Any, CultureInfo.InvariantCulture, out price))
                {
                    return (int)Math.Round(price * 100);
                }
                return 0;
            }
        }

        public string PriceString { get { return _product.FormattedPrice; } }
        public int RewardAmount { get { return _product.Amount; } }

        /// <summary>
        /// A package grants currency, not an item.
        /// </summary>
        public int ItemId { get { return 0; } }

        public int Discount { get { return _product.Discount; } }
        public string ProductId { get { return _product.ProductId; } }
        public StoreProductType ProductType { get { return StoreProductType.FavorPackage; } }
        public string Image { get { return _product.Image; } }

        public void Purchase(Action<string> successCallback, Action<string> errorCallback, Action cancelCallback)
        {
            _product.Purchase(() => successCallback(String.Format("{0:n0}", RewardAmount)), errorCallback, cancelCallback);
        }
    }
}
