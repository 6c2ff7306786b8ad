/*
 * Offers one currency package in a single dialog and runs its purchase. One constructor picks a
 * package from the store list to cover a required amount; the other takes a known package and
 * looks up its base product. Either way, the static OnPackageRetrievedSuccess event is raised once
 * a package is set, so views that are already open can fill themselves in. Present queues
 * ShowView, which creates and configures the dialog, or hides it at once if the product request
 * failed. Purchase outcomes dismiss the processing dialog, hide this dialog and run the matching
 * public action.
 */
using System;
using Belsavel.UI.Snapshotter;
using Belsavel.CurrencyShop;
using Belsavel.Shop;
using Belsavel.Core;
using Belsavel.Currency;
using Belsavel.UI;
using Belsavel.S8Log;
using UnityEngine;

namespace Belsavel.Game
{
	public class CurrencySinglePackageController : IViewEventSubscriber, IViewShowEndSubscriber, IViewDismissSubscriber
	{
        public delegate void OnPackageRetrieved();
        /// <summary>
        /// Being static, this event is raised for every subscribed view whenever any controller
        /// sets its package. It starts with a no-op handler.
        /// </summary>
        public static event OnPackageRetrieved OnPackageRetrievedSuccess = delegate{};

		private Dialog _dialog;
		private FavorPackage _package;
        private FavorPackage _basePackage;
        /// <summary>
        /// Set when the product list request fails; ShowView and OnViewShowEnd then hide the dialog
        /// instead of showing the package.
        /// </summary>
        private bool _iapRequestFailed;
        /// <summary>
        /// Records that this controller paused the game, so dismissal unpauses only a pause it
        /// caused.
        /// </summary>
        private bool _setGamePaused;

		public Action PostPurchaseSuccessAction = () => {};
		public Action PostPurchaseCancelAction = () => {};
		public Action PostPurchaseErrorAction = () => {};
        /// <summary>
        /// Name of the dialog prefab, which is also reported as the channel and view name in
        /// tracking.
        /// </summary>
        public string prefabName;

        // Retreives list of products and checks if any of them covers the required amount. If none covers it, then the most approriate one is this.package
        public CurrencySinglePackageController(int requiredAmount, Action PostPurchaseSuccessAction_, Action PostPurchaseCancelAction_, Action PostPurchaseErrorAction_)
        {
            // The given actions are added to the no-op defaults, and null arguments are skipped.
            if (PostPurchaseSuccessAction_ != null)
            {
                PostPurchaseSuccessAction += PostPurchaseSuccessAction_;
            }
            if (PostPurchaseCancelAction_ != null)
            {
                PostPurchaseCancelAction += PostPurchaseCancelAction_;
            }
            if (PostPurchaseErrorAction_ != null)
            {
                PostPurchaseErrorAction += PostPurchaseErrorAction_;
            }

            // Stays null until the request succeeds. Meanwhile IsReady reports false and the view
            // shows its spinner.
            _package = null;
            // Get the list of products
            StoreProductManager.Instance.RequestStoreProductList(
                delegate(StoreProduct[] productList)
                {
                    // When the balance already exceeds the required amount, the need is negative
                    // and every surplus is positive, so the package with the smallest amount wins.
                    int smallestDiff = int.MaxValue;
                    StoreProduct cheapestPackage = null;
                    // How much from the needed currency do we need to buy
                    int favorPointsRequired = requiredAmount - CurrencyManager.Instance.CurrencyAmount(CurrencyManager.CurrencyType.FAVORPOINTS);
                    // Compare all the products to find out which one has the best price/favor points ratio and covers the required needed amount
                    for (int i = 0; i < productList.Length; ++i)
                    {
                        StoreProduct product = productList[i];
                        // How much are we left with after buying this package instead of the required amount of currency
                        int lastingAmount = product.Amount - favorPointsRequired;
                        // If there is no cheapest package, or the last amount is positive but smaller than the current package
                        //      then this is the new cheapest package
                        if (cheapestPackage == null || lastingAmount >= 0 && (lastingAmount < smallestDiff || smallestDiff < 0))
                        {
                            // Because && binds before ||, the first product is always taken. A
                            // later product replaces it only if it covers the need with less
                            // surplus, or if the current pick falls short. E.g. needing 100 with
                            // amounts 50, 120 and 300: 50 is taken (surplus -50), 120 replaces it
                            // (surplus 20), and 300 does not (surplus 200). If no product covers
                            // the need, the first one listed stays.
                            smallestDiff = lastingAmount;
                            cheapestPackage = product;
                        }
                    }
                    // An empty product list leaves cheapestPackage null, and no package is then
                    // built, so the controller stays not ready.
                    if (cheapestPackage == null) return;
                    // No base product is looked up on this path, so GetFormattedBasePriceString
                    // returns empty.
                    this._package = new FavorPackage(cheapestPackage);
                    if (OnPackageRetrievedSuccess != null) OnPackageRetrievedSuccess();
                },
                delegate
                {
                    // Marked here so that a dialog shown later hides itself.
                    _iapRequestFailed = true;

                    // The error action is captured as it stands now, so a later change to the
                    // field does not reach this message.
                    Action action =
                        PostPurchaseErrorAction;
                    var messageViewController = new MessageViewController(
                    AppStrings.Instance.StringForKey("DIALOG:HEADER_FAILURE"),
                    AppStrings.Instance.StringForKey("IAP:LOAD_PRODUCT_FAILURE"),
                    "MessageDialog",
                    null, null, action);
                    MessageViewController.Present(messageViewController, ViewPresentation.Immediate);
                }
            );
        }

        /// <summary>
        /// Takes a known package, so the controller is ready at once. The base product, if one is
        /// configured, supplies the original price.
        /// </summary>
        public CurrencySinglePackageController(FavorPackage package)
        {
            this._package = package;

            string baseID = StoreProductManager.Instance.BaseProductIdForTypeAndProductId(StoreProductType.FavorPackage, this._package.ProductId);
            if (!string.IsNullOrEmpty(baseID))
            {
                StoreProduct baseStoreProduct = StoreProductManager.Instance.ProductForProductId(baseID);
                this._basePackage = new FavorPackage(baseStoreProduct);
            }

            // Raised from inside the constructor, so only views already subscribed at this point
            // respond.
            if (OnPackageRetrievedSuccess != null) OnPackageRetrievedSuccess();
        }

        void IViewShowEndSubscriber.OnViewShowEnd(GameObject view)
        {
            // With a failed request, the dialog is hidden again when its show ends, after the hide
            // already issued in ShowView.
            if (_iapRequestFailed && _dialog != null)
            {
                _dialog.Hide();
            }
        }

        public static void Present(CurrencySinglePackageController controller, ViewPresentation presentationType)
        {
            ViewPresentationManager.Instance.Push(controller.ShowView, presentationType);
        }

        private void ShowView()
		{
            // A dialog that hides at once, the request having failed, freezes no background.
            if (!_iapRequestFailed) MainCanvasSnapshotter.PauseAndDisplay();
			ViewManagerRegistry.MainViewManager.Create(prefabName, (dialog) =>
            {
				_dialog = dialog;
                // A failed request still subscribes, so the show-end and dismiss callbacks run,
                // and then hides the dialog without pausing or configuring.
                if (_iapRequestFailed)
                {
                    dialog.SubscribeToViewEvents(this);
                    _dialog.Hide();
                    return;
                }
				if (ApplicationController.Instance.IsGameActive())
				{
                    _setGamePaused = true;
					AppGameController.Instance.SetPaused(true);
				}
                
                CurrencySinglePackageView view = dialog.gameObject.GetComponent<CurrencySinglePackageView>();
                // Fills in the package if it is known; otherwise the view shows its spinner until
                // the static event fires.
                view.Configure(this);
                TrackDialogShown();
				dialog.SubscribeToViewEvents(this);
				dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
                dialog.GetOrAddComponent<SnapshotRemovalBehavior>();
				dialog.Show();
            });
        }

        /// <summary>
        /// The purchase funnel starts at the dialog with its one package, once it is known.
        /// </summary>
        private void TrackDialogShown()
        {
            S8LogIAPTrackData trackData = S8Logger.Instance.GetTrackDataWithCategory<S8LogIAPTrackData>(S8Logger.CAT_IAP);
            if (trackData != null)
            {
                trackData.Channel = prefabName;
                trackData.ChannelContext = string.Empty;
                trackData.ViewName = prefabName;
                trackData.Action = "Show";
                // No package IDs are sent while the package is unknown.
                trackData.PackagesSurfaced = IsReady() ? new System.Collections.Generic.List<string> { _package.ProductId } : null;
                trackData.IsFunnelStart = true;
                trackData.Send();
            }
        }

        public bool IsReady()
        {
            return !(_package == null);
        }

        public string GetFormattedAmountString()
        {
            // n0 adds group separators and drops decimals, e.g. 2500 shows as 2,500 under an
            // English culture.
            return IsReady() ? String.Format("{0:n0}", _package.RewardAmount) : String.Empty;
        }

        public string GetFormattedPriceString()
        {
            return IsReady() ? _package.PriceString : String.Empty;
        }
        
        public string GetFormattedBasePriceString()
        {
            // Empty unless a base package exists, and only the package constructor sets one.
            if (IsReady() && _basePackage != null)
            {
                return _basePackage.PriceString;
            }
            return String.Empty;
        }

        public void PurchaseCurrencyItem()
        {
            // Without a package the error action runs at once; the dialog is not hidden and no
            // message is shown.
            if (!IsReady())
            {
                PostPurchaseErrorAction();
                return;
            }
            // The processing dialog stays up until one of the three callbacks dismisses it.
            ProcessingViewController.Present(new ProcessingViewController("ProcessingViewDialog"), ViewPresentation.Immediate);
            _package.Purchase(PurchaseSuccessCallback,PurchaseErrorCallback, CancelPurchaseCallback);
        }

        public void CancelPurchase()
        {
            _dialog.Hide();
            PostPurchaseCancelAction();
        }

		// Purchase callbacks
		private void PurchaseSuccessCallback(string successMsg)
		{
            ProcessingViewController.Dismiss();
			// The message shows the package amount, and this dialog is hidden only when the
			// message closes.
			var controller =
                new MessageViewController(null,
                    GetFormattedAmountString(), "GemsPurchasedDialog", null, null,
                    () =>
                    {
                        _dialog.Hide();
                        PostPurchaseSuccessAction();
                    });
			MessageViewController.Present(controller, ViewPresentation.Immediate);
		}

		private void PurchaseErrorCallback(string errorMsg)
		{
            ProcessingViewController.Dismiss();
            // As with success, this dialog stays open behind the failure message until that
            // message is closed.
            Action action = () => 
				{      
					_dialog.Hide();
					PostPurchaseErrorAction();
				};
			var controller =
                new MessageViewController(AppStrings.Instance.StringForKey("DIALOG:HEADER_FAILURE"),
                    AppStrings.Instance.StringForKey("CURRENCY_PURCHASED:FAILED"), "MessageDialog", null, null, action);
			MessageViewController.Present(controller, ViewPresentation.Immediate);
		}

		private void CancelPurchaseCallback()
		{
            ProcessingViewController.Dismiss();
			// A cancel hides the dialog straight away, with no message.
			_dialog.Hide();
			PostPurchaseCancelAction();
		}

        public void OnViewDismiss(GameObject view)
		{
			// Unpauses only if this controller paused the game and the game is still active.
			if (ApplicationController.Instance.IsGameActive() && _setGamePaused)
			{
				AppGameController.Instance.SetPaused(false);
			}

            if (ViewPresentationManager.Instance != null)
            {
                // Removes the queued ShowView by delegate equality with the one pushed in Present.
                ViewPresentationManager.Instance.Remove(ShowView);
            }
			_dialog.UnsubscribeToViewEvents(this);
		}
    }
}
