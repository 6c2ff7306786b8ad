/*
 * Buys items with favor points. The by-id overload looks the item up and hands it to the item
 * overload. The item overload either spends the currency and queues a buy event, or opens the gem
 * store and retries after a gem purchase. A true result means the purchase finished now. False
 * covers both a missing item and a pending store visit, so callers act on success only through the
 * return value or the success callback.
 */
using System;
using Belsavel.Core.ChangeEvents;
using Belsavel.Game.ChangeEvents;
using Belsavel.Currency;


namespace Belsavel.Game
{
	public class ItemManager 
	{	
		public static bool BuyItem(int itemId, int quantity, Action postPurchaseSuccessAction = null, Action postPurchaseErrorAction = null, Action postPurchaseCancelAction = null) {
			var item = AppItemList.Instance.LoadById(itemId);

			return BuyItem(item, quantity, postPurchaseSuccessAction, postPurchaseErrorAction, postPurchaseCancelAction);

		}

		public static bool BuyItem(AppItemMessage item, int quantity, Action postPurchaseSuccessAction = null, Action postPurchaseErrorAction = null, Action postPurchaseCancelAction = null) {
			// A null item, such as an unknown id from the first overload, fails without showing
			// the store.
			if(item == null)
				return  false;
			
			
			// The cost is an int product, e.g. favorCost 30 and quantity 2 give 60.
			int totalCost = item.favorCost * quantity;
			if(!CurrencyManager.Instance.CheckIfUserCanAfford(totalCost, CurrencyManager.CurrencyType.FAVORPOINTS)) {
				
				CurrencyShopViewController sc = new CurrencyShopViewController();
				sc.dialogPrefabName = "GemStoreDialog";
				sc.normalItemViewPrefabName = "CurrencyItemView";
				sc.saleItemViewPrefabName = "CurrencySaleItemView";
				sc.productType = Belsavel.Shop.StoreProductType.FavorPackage;
				// With the gems bought, the item is bought now, and granted only once paid for.
				sc.PostPurchaseSuccessAction = () => {
					// If the retry still can't afford the cost, it opens the store again instead
					// of calling the success action.
					if (BuyItem(item, quantity, postPurchaseSuccessAction, postPurchaseErrorAction, postPurchaseCancelAction) && postPurchaseSuccessAction != null)
						postPurchaseSuccessAction();
				};
				sc.PostPurchaseCancelAction = postPurchaseCancelAction;
				sc.PostPurchaseErrorAction = postPurchaseErrorAction;
				
				CurrencyShopViewController.Present(sc, Belsavel.UI.ViewPresentation.Immediate);
				return false;
			}
			
			// Currency is spent before the event is queued, and only the event records the item id
			// and quantity.
			CurrencyManager.Instance.SpendCurrency(totalCost, CurrencyManager.CurrencyType.FAVORPOINTS);
			
			AppBuyItemChangeEventMessage e = new AppBuyItemChangeEventMessage();
			e.itemId = item.baseItem.itemId;
			e.quantity = quantity;
			Singleton<ChangeEventController>.Instance.AddChangeEvent(e);
			return true;
		}

		public Action PostPurchaseSuccessAction = delegate() {};
		public Action PostPurchaseCancelAction = delegate() {};
		public Action PostPurchaseErrorAction = delegate() {};
	}
}
