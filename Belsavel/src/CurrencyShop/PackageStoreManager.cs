/*
 * Connects the Google Play billing plugin to the game's store product list. IAPAdapter cleans the
 * configured public key once, starts billing with it, and turns plugin events into the callbacks
 * given to the most recent purchase. StoreProductManager watches the server's "StoreProductList"
 * context entry. When that entry changes, it asks the store for live product data for the listed
 * ids. It then merges the two into StoreProduct objects for callers. Callers of
 * RequestStoreProductList are queued on two events while a request is in flight. Those events are
 * reset to no-ops after each result, so each caller hears at most once.
 */
using System;
using System.Collections.Generic;
using Belsavel.Core.API;
using Belsavel.Core.AppConstants;
using Belsavel.Core.GameContext;
using Belsavel.Core;
using Belsavel.CurrencyShop;
using Belsavel.Core.Protobuf;
using Belsavel.Game;
using System.Linq;
using System.Text.RegularExpressions;
using Belsavel;
using Belsavel.Shop;
using Belsavel.Shop.Internal;
using UnityEngine;

#pragma warning disable 0419

namespace Belsavel.CurrencyShop
{
    /// <summary>
    /// Static bridge over the billing plugin. Only one purchase's callbacks are held at a time, so
    /// starting a new purchase replaces the handlers of an earlier, unfinished one.
    /// </summary>
    public static class IAPAdapter
    {
        /// <summary>
        /// Plugin error code treated as a user cancel: HandlePurchaseFailedEvent sends it to the
        /// cancel callback instead of the error callback.
        /// </summary>
        public const int kUserCancelledPurchase = -1005;
        public const int kPurchaseTransactionError = 1001;
        /// <summary>
        /// Code reported to the error callback when consuming a purchase fails, because that plugin
        /// event carries no code of its own.
        /// </summary>
        public const int kPurchaseConsumeError = 1002;

        public delegate void TransactionCompleteCallback(GooglePurchase googlePurchase);

        /// <summary>
        /// The three handlers start as no-ops so that a plugin event arriving before any purchase
        /// calls nothing.
        /// </summary>
        private static TransactionCompleteCallback _purchaseSuccessCallback = (googlePurchase) => {};
        private static Action<string, int> _purchaseErrorCallback = (error, errorCode) => {};
        private static Action _cancelCallback = () => {};

        /// <summary>
        /// Runs once, on the first use of IAPAdapter. Billing is therefore started, and the three
        /// plugin events hooked, before the first product request or purchase goes out.
        /// </summary>
        static IAPAdapter()
        {
            var publicKey = Singleton<SharedConstants>.Instance.AndroidPublicKey;

            // The PEM BEGIN/END markers are removed, with any run of dashes around them. Then
            // every line break and whitespace character goes, leaving only the key body as one
            // continuous string for GoogleIAB.init.
            publicKey = Regex.Replace(publicKey, @"(-+BEGIN PUBLIC KEY-+)", string.Empty);
            publicKey = Regex.Replace(publicKey, @"(-+END PUBLIC KEY-+)", string.Empty);
            publicKey = Regex.Replace(publicKey, @"\r\n?|\n|\s", string.Empty);

            GoogleIAB.init(publicKey);

            // Success is reported only after the purchase has been consumed, not when it is first
            // bought. The purchase is consumable, so the item can be bought again.
            GoogleIABManager.consumePurchaseSucceededEvent += HandleConsumePurchaseSuccededEvent;
            GoogleIABManager.purchaseFailedEvent += HandlePurchaseFailedEvent;
            GoogleIABManager.consumePurchaseFailedEvent += HandleConsumePurchaseFailedEvent;
        }

        /// <summary>
        /// Forwards the consumed purchase to the success callback set by the last
        /// PurchaseStoreProduct call.
        /// </summary>
        private static void HandleConsumePurchaseSuccededEvent(GooglePurchase storePurchase)
        {
            _purchaseSuccessCallback(storePurchase);
        }

        /// <summary>
        /// Splits plugin failures: kUserCancelledPurchase goes to the cancel callback, and every
        /// other code goes to the error callback with the plugin's message.
        /// </summary>
        private static void HandlePurchaseFailedEvent(string error, int errorCode)
        {
            if(errorCode == kUserCancelledPurchase)
            {
                _cancelCallback();
            }
            else
            {
                _purchaseErrorCallback(error, errorCode);
            }
        }

        private static void HandleConsumePurchaseFailedEvent(string error)
        {
            _purchaseErrorCallback(error, kPurchaseConsumeError);
        }

        /// <summary>
        /// The same id array is passed as both identifier arguments. The completion handler
        /// receives the store's product list.
        /// </summary>
        public static void RequestProductData(string[] productIdentifiers, Action<List<IAPProduct>> completionHandler)
        {
            Belsavel.Shop.Internal.IAP.requestProductData(productIdentifiers, productIdentifiers, completionHandler);
        }

        /// <summary>
        /// The callbacks must be stored before the purchase starts, because the plugin events that
        /// call them can only fire afterwards.
        /// </summary>
        public static void PurchaseStoreProduct(string productId, TransactionCompleteCallback successCallback, Action<string, int> errorCallback, Action cancelCallback)
        {
            _purchaseSuccessCallback = successCallback;
            _purchaseErrorCallback = errorCallback;
            _cancelCallback = cancelCallback;
            Belsavel.Shop.Internal.IAP.purchaseConsumableProduct (productId, null);
        }
    }

    /// <summary>
    /// Cache of purchasable products. _storeProducts holds the last merged result, and
    /// _pendingRequest is true only between sending a store data request and getting its answer.
    /// </summary>
    public class StoreProductManager : Singleton<StoreProductManager>, IGameContextModel
    {
        [SerializeField] private StoreProduct[] _storeProducts;
        [SerializeField] private bool _pendingRequest;

        private ProductListModel _productList;

        /// <summary>
        /// These events collect callers waiting for a product list. Both are set back to no-ops
        /// after any outcome, so each subscriber is called at most once.
        /// </summary>
        private event Action<StoreProduct[]> ProductListRequestSuccess = (obj) => {};
        private event Action ProductListRequestError = () => {};

        public bool HasProductsOnSale
        {
            get { return _productList.HasProductsOnSale;}
        }

        /// <summary>
        /// Creates the hidden model component that tracks the "StoreProductList" context property.
        /// It must run before HasProductsOnSale or the lookup methods are used, since they read
        /// _productList.
        /// </summary>
        public void InitGameContextModel (GameContextController gcController)
        {
            _productList = gameObject.AddComponent<ProductListModel> ();
            _productList.propertyName = "StoreProductList";
            _productList.optional = true;
            // Each change to the server list triggers a new store data request.
            _productList.ListUpdated = ReloadStoreProducts;
            _productList.cacheType = CacheDataType.System;
            _productList.InitGameContextModel (gcController);
        }

        /// <summary>
        /// Chooses among three outcomes. An empty server list gives an empty product array and
        /// releases the waiters. Unavailable shared constants return without doing anything, so
        /// queued callbacks stay queued until a later reload. Otherwise it marks a request pending
        /// and asks the store for data on every listed id.
        /// </summary>
        private void ReloadStoreProducts()
        {
            var messageProducts = _productList.Products;

            if(messageProducts.IsEmpty())
            {
                _storeProducts = new StoreProduct[0];
                ProductListRequestSuccess(_storeProducts);
                ProductListRequestSuccess = (obj) => {};
                ProductListRequestError = () => {};
            }
            else if(!Singleton<SharedConstants>.Instance.IsAvailable())
            {
                return;
            }
            else
            {
                _pendingRequest = true;

                // Request the product info for the product and use the callback to build
                // the array of Store Products

                var productIds = messageProducts.Select(product => product.productId).ToArray();
                IAPAdapter.RequestProductData(productIds, RequestProductDataComplete);
            }
        }

        /// <summary>
        /// A null or empty store answer fires only the error event and leaves the old
        /// _storeProducts as it was. Either way the pending flag is cleared and both events are
        /// emptied.
        /// </summary>
        private void RequestProductDataComplete(List<IAPProduct> iapProducts)
        {
            if(iapProducts == null || iapProducts.IsEmpty())
            {
                ProductListRequestError();
            }
            else
            {
                _storeProducts = MergeStoreProductsWithIAPProducts(_productList.Products, iapProducts);
                ProductListRequestSuccess(_storeProducts);
            }
            
            _pendingRequest = false;
            ProductListRequestSuccess = (obj) => {};
            ProductListRequestError = () => {};
        }

        /// <summary>
        /// Keeps only the store products whose id appears in the server list, and pairs each with
        /// its server message. Store ids unknown to the server are skipped. Duplicate productIds in
        /// the server list make ToDictionary throw.
        /// </summary>
        private StoreProduct[] MergeStoreProductsWithIAPProducts(StoreProductMessage[] storeProducts, List<IAPProduct> iapProducts)
        {
            var storeMessageProducts = storeProducts.ToDictionary (p => p.productId);
            var productSet = new HashSet<StoreProduct>();

            foreach(var product in iapProducts)
            {
                if(!storeMessageProducts.ContainsKey(product.productId))
                {
                    continue;
                }

                productSet.Add(new StoreProduct(storeMessageProducts[product.productId], product));
            }

            return productSet.ToArray();
        }

        /// <summary>
        /// A request already in flight simply queues the callbacks. An empty cache queues them and
        /// starts a reload. A filled cache answers at once without touching the store. After an
        /// empty server list the cache stays empty, so each call reloads again.
        /// </summary>
        public void RequestStoreProductList(Action<StoreProduct[]> successCallback, Action errorCallback)
        {
            if(_pendingRequest == true)
            {
                ProductListRequestSuccess += successCallback;
                ProductListRequestError += errorCallback;
            }
            else if(_storeProducts.IsEmpty())
            {
                ProductListRequestSuccess += successCallback;
                ProductListRequestError += errorCallback;
                ReloadStoreProducts();
            }
            else
            {
                successCallback(_storeProducts);
            }
        }

        /// <summary>
        /// Both lookups go to the model's per-type map, which is taken straight from the server
        /// message.
        /// </summary>
        public bool ProductIdIncludedForTypeAndProductId(StoreProductType type, string productId)
        {
            return _productList.ProductIdIncludedForTypeAndProductId (type, productId);
        }

        public string BaseProductIdForTypeAndProductId(StoreProductType type, string productId)
        {
            return _productList.BaseProductIdForTypeAndProductId (type, productId);
        }

        /// <summary>
        /// Linear search of the merged products by exact, case-sensitive id. Null or empty ids
        /// return null without searching.
        /// </summary>
        public StoreProduct ProductForProductId(string productId)
        {
            if (string.IsNullOrEmpty(productId))
            {
                return null;
            }

            for (int i = 0; i < _storeProducts.Length; i++)
            {
                if (_storeProducts[i].ProductId.Equals(productId))
                {
                    return _storeProducts[i];
                }
            }
            
            return null;
        }

        public bool HasProducts()
        {
            return _storeProducts != null && _storeProducts.Length > 0;
        }

        /// <summary>
        /// Game context model for the server product list. It raises ListUpdated only when its own
        /// property is among the updated keys.
        /// </summary>
        private class ProductListModel : GameContextModel<StoreProductListMessage, ProductListModel>
        {
            public Action ListUpdated = () => {};

            public Belsavel.Shop.StoreProductMessage[] Products
            {
                // Falls back to a new empty array when no data or no product array has been
                // received, so callers can enumerate it without null checks.
                get { return Data != null && Data.products != null ? Data.products : new Belsavel.Shop.StoreProductMessage[0]; }
            }

            public bool HasProductsOnSale { get; private set; }

            private void Awake()
            {
                GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated;
            }

            protected override void OnDestroy()
            {
                GameContextController.OnGameContextUpdated -= HandleOnGameContextUpdated;
                base.OnDestroy ();
            }

            private void HandleOnGameContextUpdated (Dictionary<string, object> updatedKeys)
            {
                if (!updatedKeys.ContainsKey (propertyName))
                {
                    return;
                }

                // Recomputed from scratch on each update: true as soon as any product has a
                // discount above zero. For example, discounts 0, 0 and 15 give true.
                HasProductsOnSale = false;

                foreach (var productMessage in Products)
                {
                    if (productMessage.IsDiscounted)
                    {
                        HasProductsOnSale = true;
                    }
                }

                // ListUpdated is set to ReloadStoreProducts by the owner, so a store data request
                // follows every list change.
                ListUpdated ();
            }

            public bool ProductIdIncludedForTypeAndProductId(StoreProductType type, string productId)
            {
                if (Data == null)
                {
                    return false;
                }
                    
                // The type's enum value is the key into the server map. A missing type map, or
                // missing data, yields false here.
                var productsOfTypeMessage = Data.productsByType.data.GetValueOrDefault((int)type);

                if (productsOfTypeMessage == null)
                {
                    return false;
                }

                return productsOfTypeMessage.data.ContainsKey (productId);
            }

            public string BaseProductIdForTypeAndProductId(StoreProductType type, string productId)
            {
                if (Data == null)
                {
                    return null;
                }

                var productsOfTypeMessage = Data.productsByType.data.GetValueOrDefault((int)type);

                if (productsOfTypeMessage == null)
                {
                    return null;
                }

                // Returns the map's value for this product id, or null when the type or the id has
                // no entry.
                return productsOfTypeMessage.data.GetValueOrDefault(productId);
            }
        }
    }
}
