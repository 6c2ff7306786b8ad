/*
 * Drives the multi-item currency shop. It opens the dialog, loads the store product list, turns
 * the matching products into shop items sorted by price, and feeds them to a table view with one
 * row per item. Present pushes ShowView onto the presentation queue, or shows a failure message
 * when no products are loaded. ShowView creates the dialog, pauses an active game and configures
 * the view, whose Start calls PresentCurrencyItems. Each row gets its own item controller, and
 * purchase outcomes come back here to hide the dialog and run the matching public action.
 * Dismissal unpauses the game and removes ShowView from the queue.
 */
using System;
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.CurrencyShop;
using Belsavel.Game.UI;
using Belsavel.S8Log;
using Belsavel.Shop;
using Belsavel.UI;
using Belsavel.UI.Snapshotter;
using UnityEngine;

namespace Belsavel.Game
{
    public class CurrencyShopViewController : ITableViewDataSource, IViewEventSubscriber, IViewDismissSubscriber
    {
        /// <summary>
        /// Selects which products are listed and how each one becomes a shop item; only
        /// FavorPackage has a mapping in this class.
        /// </summary>
        public StoreProductType productType = StoreProductType.FavorPackage;
        public string dialogPrefabName;
        /// <summary>
        /// Rows for discounted items that have a base product use the sale prefab; all other rows
        /// use the normal one.
        /// </summary>
        public string normalItemViewPrefabName;
        public string saleItemViewPrefabName;

        private Dialog _dialog;
        private CurrencyShopView _shopView;
        /// <summary>
        /// Starts empty, so the table has no rows until the product list arrives; each load
        /// replaces it rather than appending to it.
        /// </summary>
        private List<ICurrencyShopItem> _items = new List<ICurrencyShopItem>();

        /// <summary>
        /// These start as no-ops so callers set only the ones they need; they can still be set to
        /// null, which the invoking code checks for.
        /// </summary>
        public Action PostPurchaseSuccessAction = () => {};
        public Action PostPurchaseCancelAction = () => {};
        public Action PostPurchaseErrorAction = () => {};

        /// <summary>
        /// Every row has this size, whatever its index.
        /// </summary>
        private static Vector2 _cellSize = new Vector2(450, 124);
        int ITableViewDataSource.GetNumberOfCellsForTableView(TableViewBase tableView)
        {
            return _items.Count;
        }

        Vector2 ITableViewDataSource.GetSizeForCellInTableView(TableViewBase tableView, int index)
        {
            return _cellSize;
        }

        GameObject ITableViewDataSource.GetCellForIndexInTableView(TableViewBase tableView, int index)
        {
            // The reuse key depends on the index, so a cell is reused only for the same row, e.g.
            // row 3 always asks for CurrencyShopRow_3.
            string cellName = "CurrencyShopRow_" + index;

            GameObject cell = tableView.GetReusableCell(cellName);
            if (cell == null)
            {
                cell = new GameObject(cellName, typeof(RectTransform));
                
                var itemForRow = _items[index];

                string prefabName = normalItemViewPrefabName;
                // The sale layout needs both a discount and a base product to show an original
                // price, so an item with Discount 20 but no base product ID still gets the normal
                // prefab.
                if (itemForRow.Discount > 0 && BaseItem(itemForRow) != null)
                {
                    prefabName = saleItemViewPrefabName;
                }

                // The prefab is loaded into the empty cell through a callback, and the row is set
                // up only once loading finishes; the cell returned below may not hold it yet.
                PrefabLoader.InstantiateOnObject(cell, prefabName,
                    delegate (GameObject loadedObject)
                    {
                        SetupRow(loadedObject, index);
                    }
                    );
            }
            else
            {
                // A reused cell already holds its prefab, so it is only rebound to the current
                // item.
                SetupRow(cell, index);
            }
            return cell;
        }

        public static void Present(CurrencyShopViewController controller, ViewPresentation type)
        {
            // With no loaded products the dialog is never created. A failure message is shown
            // instead, and closing it runs the error action.
            if (StoreProductManager.Instance.HasProducts()) {
                ViewPresentationManager.Instance.Push(controller.ShowView, type);
            }
            else
            {
                Action action =
                    () => {
                        if (controller.PostPurchaseErrorAction != null)
                        {
                            controller.PostPurchaseErrorAction();
                        }
                    };
                var messageViewController = new MessageViewController(
                        AppStrings.Instance.StringForKey("DIALOG:HEADER_FAILURE"),
                        AppStrings.Instance.StringForKey("IAP:LOAD_PRODUCT_FAILURE"),
                        "MessageDialog",
                        null, null, action);
                MessageViewController.Present(messageViewController, type);
            }
        }

        // show the currency dialog
        private void ShowView()
        {
			MainCanvasSnapshotter.PauseAndDisplay();
            ViewManagerRegistry.MainViewManager.Create(dialogPrefabName, (dialog) =>
            {
                _dialog = dialog;

                // Only an active game is paused; OnViewDismiss unpauses under the same condition.
                if (ApplicationController.Instance.IsGameActive())
                {
                    AppGameController.Instance.SetPaused(true);
                }

                _shopView = dialog.gameObject.GetComponent<CurrencyShopView>();
                // This must come before the view's Start, which calls PresentCurrencyItems through
                // the controller. It also makes this object the table's data source.
                _shopView.Configure(this);
                // Scrolls the first table found, inactive ones included, back to the top.
                dialog.GetComponentsInChildren<VerticalTableView>(true)[0].ScrollY = 0;
                // Subscribing is what routes the dialog's dismissal to OnViewDismiss.
                dialog.SubscribeToViewEvents(this);

                dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
                dialog.GetOrAddComponent<SnapshotRemovalBehavior>();
                _dialog.Show();
            });

        }

        /// <summary>
        /// Looks up the product a discounted item is priced against. A null or empty base ID means
        /// there is no base product, and null is returned.
        /// </summary>
        private StoreProduct BaseItem(ICurrencyShopItem item)
        {
            string baseID = StoreProductManager.Instance.BaseProductIdForTypeAndProductId(item.ProductType, item.ProductId);

            if (!string.IsNullOrEmpty(baseID))
            {
                return StoreProductManager.Instance.ProductForProductId(baseID);
            }

            return null;
        }

        private void SetupRow(GameObject loadedObject, int index)
        {
            CurrencyItemView row = loadedObject.GetComponentInChildren<CurrencyItemView>();
            if (row == null)
            {
                return;
            }

            ICurrencyShopItem item = _items[index];

            // baseItem stays null when no base product exists, and the row view then shows no
            // sale.
            ICurrencyShopItem baseItem = null;
            StoreProduct baseStoreProduct = BaseItem(item);
            if (baseStoreProduct != null)
            {       
                baseItem = MakeCurrencyShopItemForProduct(baseStoreProduct);
            }

            // Fallback icon for items that have no image of their own.
            string imageName = "icon_store_package_1.png";
            if (!string.IsNullOrEmpty(item.Image))
            {
                imageName = item.Image;
            }

            // The outcome of this row's purchase comes back to this controller, which hides the
            // whole shop dialog.
            var rowController = new CurrencyItemViewController {
                item = item,
                baseItem = baseItem,
                imageName = imageName,
                PostPurchaseSuccessAction = OnPurchaseSuccess,
                PostPurchaseCancelAction = OnPurchaseCancel,
                PostPurchaseErrorAction = OnPurchaseError
            };
            row.Configure(rowController);
        }

        /// <summary>
        /// Called from the view's Start. On success the items are rebuilt from the full list, the
        /// table is reloaded and the shown event is tracked. On failure only the error action runs,
        /// and the dialog is not hidden.
        /// </summary>
        public void PresentCurrencyItems()
        {
            StoreProductManager.Instance.RequestStoreProductList(
                delegate(StoreProduct[] productList)
                {
                    this._items = MakeCurrencyShopItemList(productList);
                    _shopView.Refresh();
                    TrackShopShown();
                },
                delegate
                {
                    if (PostPurchaseErrorAction != null)
                    {
                        PostPurchaseErrorAction();
                    }
                });
        }

        /// <summary>
        /// The purchase funnel starts at the shop with the packages it lists.
        /// </summary>
        private void TrackShopShown()
        {
            // Tracking is skipped when the logger returns no IAP track data.
            S8LogIAPTrackData trackData = S8Logger.Instance.GetTrackDataWithCategory<S8LogIAPTrackData>(S8Logger.CAT_IAP);
            if (trackData != null)
            {
                trackData.Channel = dialogPrefabName;
                trackData.ChannelContext = productType.ToString();
                trackData.ViewName = dialogPrefabName;
                trackData.Action = "Show";
                // Product IDs are listed in display order, which is ascending price.
                trackData.PackagesSurfaced = _items.ConvertAll(item => item.ProductId);
                trackData.IsFunnelStart = true;
                trackData.Send();
            }
        }

        /// <summary>
        /// Keeps the products included for productType and, for FavorPackage, only those flagged as
        /// favor packages. Other types need only the inclusion check.
        /// </summary>
        private List<ICurrencyShopItem> MakeCurrencyShopItemList(StoreProduct[] storeProductList)
        {
            var itemList = new List<ICurrencyShopItem>();

            foreach (StoreProduct storeProduct in storeProductList)
            {
                if (!StoreProductManager.Instance.ProductIdIncludedForTypeAndProductId(productType, storeProduct.ProductId))
                {
                    continue;
                }
                switch (productType)
                {
                    case StoreProductType.FavorPackage:
                        if (!storeProduct.IsFavorPackage)
                            continue;
                        break;
                    default:
                        break;
                }
                itemList.Add(MakeCurrencyShopItemForProduct(storeProduct));
            }
            
            //sort the items by price
            itemList.Sort(delegate (ICurrencyShopItem itemA, ICurrencyShopItem itemB)
            {
                    // List.Sort is not stable, so items of equal price may come in either order.
                    return itemA.Price.CompareTo(itemB.Price);
            });

            return itemList;
        }

        /// <summary>
        /// Only FavorPackage maps to an item; any other productType yields null.
        /// </summary>
        private ICurrencyShopItem MakeCurrencyShopItemForProduct(StoreProduct storeProduct)
        {
            switch (productType)
            {
                case (StoreProductType.FavorPackage):
                    return new FavorPackage(storeProduct);
                default:
                    break;
            }

            return null;
        }

        // Purchase callbacks
        public void OnPurchaseSuccess()
        {
            // Each outcome handler hides the shop dialog first and then runs the caller's action.
            _dialog.Hide();
            if (PostPurchaseSuccessAction != null)
            {
                PostPurchaseSuccessAction();
            }
        }

        public void OnPurchaseCancel()
        {
            _dialog.Hide();
            if (PostPurchaseCancelAction != null)
            {
                PostPurchaseCancelAction();
            }
        }

        public void OnPurchaseError()
        {
            _dialog.Hide();
            if (PostPurchaseErrorAction != null)
            {
                PostPurchaseErrorAction();
            }
        }

        /// <summary>
        /// Used by the view's cancel button and handled the same way as a cancelled purchase.
        /// </summary>
        public void CancelPurchase()
        {
            _dialog.Hide();
            if (PostPurchaseCancelAction != null)
            {
                PostPurchaseCancelAction();
            }
        }

        /// <summary>
        /// Runs once the dialog is dismissed. It unpauses an active game, stops listening to the
        /// dialog and drops ShowView from the queue.
        /// </summary>
        public void OnViewDismiss(GameObject view)
        {
            if (ApplicationController.Instance.IsGameActive())
            {
                AppGameController.Instance.SetPaused(false);
            }
            
            _dialog.UnsubscribeToViewEvents(this);

            if (ViewPresentationManager.Instance != null)
            {
                // Remove matches by delegate equality, so this method group equals the one pushed
                // in Present.
                ViewPresentationManager.Instance.Remove(ShowView);
            }
        }
    }
}
