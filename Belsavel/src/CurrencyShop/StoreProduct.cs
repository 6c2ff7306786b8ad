/*
 * Wraps one purchasable product and runs its purchase from start to finish. Store fields such as
 * price and description come from the billing product, while the title, image, amount, discount
 * and type come from the server message. A purchase goes through IAPAdapter. When the store
 * reports success, the purchase is sent to the server for verification, and only the server's
 * reply fires the success or error callback. Every stage sends a purchase-funnel tracking row.
 */
using ProtoBuf;
using Belsavel.Core;
using Belsavel.Core.API;
using Belsavel.Core.GameContext;
using Belsavel.Shop;

using System;
using Belsavel.Core.Protobuf;
using Belsavel.Game;
using Belsavel.S8Log;

#pragma warning disable 0419

namespace Belsavel.CurrencyShop
{
    [Serializable]
    public class StoreProduct : IAPIRequestObserver
    {
        /// <summary>
        /// The handlers for the current purchase. They are replaced by each call to Purchase.
        /// </summary>
        private Action _successCallback = () => {};
        private Action<string> _errorCallback = (errorMessage) => {};
        private Action _cancelCallback = () => {};

        /// <summary>
        /// The raw server product type. Each Is… property compares it with one StoreProductType
        /// value.
        /// </summary>
        private int _productType;

        public StoreProduct (StoreProductMessage storeProductMessage, IAPProduct iapProduct)
        {
            ProductId = iapProduct.productId;
            Title = storeProductMessage.displayName;
            Price = iapProduct.price;
            FormattedPrice = iapProduct.formattedPrice;
            Description = iapProduct.description;
            CurrencyCode = iapProduct.currencyCode;
            Image = storeProductMessage.productImage;

            LoadProductMessage(storeProductMessage);
        }

        public string ProductId { get; private set; }
        public string Title { get; private set; }
        public string Price { get; private set; }
        public string Description { get; private set; }
        public string CurrencyCode { get; private set; }
        public string Image { get; private set; }
        public string FormattedPrice { get; private set; }
        public int Amount { get; private set; }
        public int Discount { get; private set; }

        private void LoadProductMessage(StoreProductMessage storeProductMessage)
        {
            Amount = storeProductMessage.amount;
            Discount = storeProductMessage.discount;
            _productType = storeProductMessage.productType;
        }

        public bool IsBundle
        {
            get
            {
                return _productType == (int)StoreProductType.Bundle;
            }
        }

        public bool IsFavorPackage
        {
            get
            {
                return _productType == (int)StoreProductType.FavorPackage;
            }
        }

        public bool IsCoinPackage
        {
            get
            {
                return _productType == (int)StoreProductType.CoinPackage;
            }
        }

        public bool IsEnergyPackage
        {
            get
            {
                return _productType == (int)StoreProductType.EnergyPackage;
            }
        }

        public bool IsFoodPackage
        {
            get
            {
                return _productType == (int)StoreProductType.FoodPackage;
            }
        }

        /// <summary>
        /// True for the coin, energy, favor and food kinds; a Bundle is not a package.
        /// </summary>
        public bool IsPackage
        {
            get
            {
                return IsCoinPackage || IsEnergyPackage || IsFavorPackage || IsFoodPackage;
            }
        }

        /// <summary>
        /// Records the callbacks, logs "Start", then hands the store purchase to IAPAdapter. The
        /// caller's success callback waits for the server reply, not for the store.
        /// </summary>
        public virtual void Purchase(Action successCallback, Action<string> errorCallback, Action cancelCallback)
        {
            _successCallback = successCallback;
            _errorCallback = errorCallback;
            _cancelCallback = cancelCallback;

            TrackPurchase("Start", null);
            IAPAdapter.PurchaseStoreProduct (ProductId, new IAPAdapter.TransactionCompleteCallback(HandleTransactionSuccess), new Action<string, int>(HandleTransactionError), new Action(HandleTransactionCancelled));
        }

        /// <summary>
        /// The consumed store purchase is not yet trusted as complete. Its id, JSON and signature
        /// go to the server, with this object as the observer of the reply.
        /// </summary>
        private void HandleTransactionSuccess(GooglePurchase googlePurchase) 
        {
            var transactionMessage = new GooglePlayTransactionMessage (googlePurchase);
            StormAPI.Instance.PerformRequest(transactionMessage, this);
        }

        /// <summary>
        /// Store failures reach the caller as a message only; the error code is dropped.
        /// </summary>
        private void HandleTransactionError(string errorMsg, int errorCode)
        {
            TrackPurchase("Error", errorMsg);
            _errorCallback(errorMsg);
        }

        private void HandleTransactionCancelled()
        {
            TrackPurchase("Cancel", null);
            _cancelCallback();
        }

        public void OnAPIRequestSuccess(IAPIRequest request, ResponseMessage response)
        {
            TrackPurchase("Success", null);
            _successCallback();
        }

        /// <summary>
        /// Uses the server's error text when it has one. When the message field is null, a fixed
        /// support message is shown instead.
        /// </summary>
        public void OnAPIRequestError(IAPIRequest request, ResponseMessage response)
        {
            var returnedErrorMessage = response.ErrorMessage;

            var errorMessageToDisplay = (returnedErrorMessage.message == null)
                ? "We could not verify this transaction. Please contact customer support."
                : returnedErrorMessage.message;

            TrackPurchase("Error", errorMessageToDisplay);
            _errorCallback(errorMessageToDisplay);
        }

        /// <summary>
        /// A row of the purchase funnel for this product; the view that opened the funnel gave its
        /// channel, which the tracker keeps.
        /// </summary>
        private void TrackPurchase(string status, string errorInfo)
        {
            // Nothing is tracked when the logger has no IAP track data to hand out.
            S8LogIAPTrackData trackData = S8Logger.Instance.GetTrackDataWithCategory<S8LogIAPTrackData>(S8Logger.CAT_IAP);
            if (trackData != null)
            {
                trackData.Action = "Purchase";
                trackData.Status = status;
                trackData.PackageName = ProductId;
                trackData.ErrorInfo = errorInfo;
                trackData.Send();
            }
        }
    }
}
