/*
 * Runs the purchase of one shop row's item. It shows a processing dialog and starts the item's
 * purchase, and every outcome then dismisses that dialog. Success and error show a message whose
 * closing runs the matching action, while cancel runs its action at once. The shop controller sets
 * these actions to its own handlers, which hide the shop dialog.
 */
using System;
using Belsavel.Core;
using Belsavel.CurrencyShop;
using Belsavel.UI;

namespace Belsavel.Game.UI
{
    public class CurrencyItemViewController
    {
        public ICurrencyShopItem item;
        public ICurrencyShopItem baseItem;
        public string imageName;

        public Action PostPurchaseSuccessAction = () => {};
        public Action PostPurchaseCancelAction = () => {};
        public Action PostPurchaseErrorAction = () => {};

        public void OnBuyButtonPressed()
        {
            ProcessingViewController.Present(new ProcessingViewController("ProcessingViewDialog"), ViewPresentation.Immediate);
            item.Purchase(PurchaseSuccessCallback,PurchaseErrorCallback, CancelPurchaseCallback);
        }

        // Purchase callbacks
        private void PurchaseSuccessCallback(string successMsg)
        {
            ProcessingViewController.Dismiss();
            // The success text is the message returned by the purchase, whereas the single-package
            // dialog shows the formatted amount.
            var controller =
                new MessageViewController(null,
                    successMsg, "GemsPurchasedDialog", null, null,
                    () => 
                    {
                        // The actions are public fields and may be set to null, hence the checks.
                        if (PostPurchaseSuccessAction != null)
                        {
                            PostPurchaseSuccessAction();
                        }
                    });
            MessageViewController.Present(controller, ViewPresentation.Immediate);
        }

        private void PurchaseErrorCallback(string errorMsg)
        {
            ProcessingViewController.Dismiss();
            
            Action action = () => 
            {
                if (PostPurchaseErrorAction != null)
                {
                    PostPurchaseErrorAction();
                }
            };
            var controller =
                new MessageViewController(AppStrings.Instance.StringForKey("DIALOG:HEADER_FAILURE"),
                    AppStrings.Instance.StringForKey("CURRENCY_PURCHASED:FAILED"), "MessageDialog", null, null, action);
            MessageViewController.Present(controller, ViewPresentation.Immediate);
        }

        private void CancelPurchaseCallback()
        {
            // A cancel shows no message; it only dismisses the processing dialog and passes the
            // outcome on.
            ProcessingViewController.Dismiss();
            if (PostPurchaseCancelAction != null)
            {
                PostPurchaseCancelAction();
            }
        }
    }
}
