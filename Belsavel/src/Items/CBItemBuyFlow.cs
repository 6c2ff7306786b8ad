/*
 * Models what a build or purchase needs as parts, each an item id with a required quantity. A part
 * answers how much is owned and missing, and what the shortfall costs in favor. Plain parts count
 * board storage, while currency parts read and change CurrencyManager balances.
 * ConstructablePartList totals these for a buy flow: missing parts, buy-now cost, granting
 * shortfalls, spending everything, and a change-event message of what to buy. The file also holds
 * a prefab-loading component and protobuf types for item grant schedules, with a game-context
 * model that reacts when its key updates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Events;
using Belsavel.Currency;

namespace Belsavel.Items {
	/// <summary>
	/// Overrides ownership, cost, purchase list, grant and spend; PartId still drives the base
	/// IsUnlocked and MinLevel lookups.
	/// </summary>
	public class ConstructableCurrencyPart : ConstructablePart {
		
		private CurrencyManager.CurrencyType _currencyType;
		public ConstructableCurrencyPart(int partId, int quantity, CurrencyManager.CurrencyType currencyType)
		:base(partId, quantity) {
			_currencyType = currencyType;
		}
		
		public override bool IsCurrency {
			get {
				return true;
			}
		}
		
		public override int QuantityOwned {
			get {
				return CurrencyManager.Instance.CurrencyAmount(_currencyType);
			}
		}

		public override int BuyNowFavorCost {
			get {
				// Cannot return ItemId, because ItemId might be CBItem.FAVOR and we need to return CURRENCY cost instead
				return CurrencyManager.Instance.FavorCostForCurrency(QuantityNeeded - QuantityOwned, _currencyType);
			}
		}
		
		public override IEnumerable<ItemMessage> PurchaseItemList {
			get {
				return CurrencyManager.Instance.PurchaseListForCurrency(QuantityNeeded - QuantityOwned, _currencyType);
			}
		}

		
		public override void GrantAll() {
			// Credits whatever amount CurrencyManager computes for the shortfall, which need not
			// equal the shortfall itself.
			var creditAmount = CurrencyManager.Instance.RewardAmountForCurrency(QuantityNeeded - QuantityOwned, _currencyType);
			CurrencyManager.Instance.AddCurrency(creditAmount, _currencyType);
		}
		
		public override bool SpendAll() {
			// Spends the full needed amount, not just the shortfall.
			return CurrencyManager.Instance.SpendCurrency(QuantityNeeded, _currencyType);
		}
	}

	public class ConstructablePart {
		protected int _partId;
		protected int _quantity;
		
		public ConstructablePart(int partId, int quantity) {
			_partId = partId;
			_quantity = quantity;
		}
		
		public int PartId {
			get {
				return _partId;
			}
		}
		
		public int QuantityNeeded {
			get {
				return _quantity;
			}
		}
		
		public bool HasEnoughQuantity {
			get {
				return QuantityMissing <= 0;
			}
		}
		
		/// <summary>
		/// Clamped so it is never negative. Example: needing 5 and owning 2 gives 3; owning 7 gives
		/// 0, so HasEnoughQuantity is true.
		/// </summary>
		public int QuantityMissing {
			get {
				return Mathf.Max(0, QuantityNeeded - QuantityOwned);
			}
		}

		public virtual bool IsCurrency {
			get {
				return false;
			}
		}
		
		/// <summary>
		/// IsUnlocked, MinLevel and BuyNowFavorCost each look the item up in CellBoardItemList on
		/// every read.
		/// </summary>
		public bool IsUnlocked {
			get {
				var itemMessage = CellBoardItemList.Instance.LoadById(_partId);
				return itemMessage.IsUnlocked;
			}
		}
		
		public int MinLevel {
			get {
				var itemMessage = CellBoardItemList.Instance.LoadById(_partId);
				return itemMessage.CellBoardItem.minLevel;
			}
		}
		
		public virtual int QuantityOwned {
			get {
				return BoardStorageManager.Instance.GetNumberInStorage(_partId);
			}
		}
		
		public virtual int BuyNowFavorCost {
			get {
				var itemMessage = CellBoardItemList.Instance.LoadById(_partId);
				// Example: a favorCost of 4 with 3 missing gives 12; it is 0 when enough is owned.
				return itemMessage.CellBoardItem.favorCost * QuantityMissing;
			}
		}

		/// <summary>
		/// Returns an empty list when enough is owned, otherwise one message for the missing count.
		/// </summary>
		public virtual IEnumerable<ItemMessage> PurchaseItemList {
			get {
				var itemList = new List<ItemMessage>();
				if(HasEnoughQuantity)
					return itemList;
				
				var item = new ItemMessage(_partId, QuantityMissing);
				itemList.Add(item);
				
				return itemList;
			}
		}
		
		public virtual void GrantAll() {
			// Does nothing when enough is already in storage; otherwise it stores the shortfall
			// and broadcasts a GainItemEvent.
			if(QuantityMissing > 0) {
				BoardStorageManager.Instance.StoreBoardItem(PartId, QuantityMissing, false);
				EventManager.BroadcastEvent(new GainItemEvent(PartId, QuantityMissing));
			}
		}
		
		public virtual bool SpendAll() {
			// Removes the full needed quantity and returns what UnstoreItem reports.
			return BoardStorageManager.Instance.UnstoreItem(PartId, QuantityNeeded);
		}
	}
	
	public class ConstructablePartList : List<ConstructablePart> {
		public ConstructablePartList() : base() {

		}
		
		public ConstructablePartList(int capacity) : base(capacity) {
			
		}
		
		public ConstructablePartList(IEnumerable<ConstructablePart> parts) : base(parts) {
			
		}
		
		/// <summary>
		/// Each message goes through the factory, so currency item ids become currency parts;
		/// unlike AppendParts, zero quantities are kept.
		/// </summary>
		public ConstructablePartList(IEnumerable<ItemPartMessage> partMessages) {
			var partFactory = ConstructablePartFactory.GetFactory();
			foreach (var partMessage in partMessages) {
				var part = partFactory.MakeConstructablePart(partMessage.partId, partMessage.quantity);
				this.Add(part);
			}
		}
		
		
		/// <summary>
		/// Only parts short of their quantity add to the total.
		/// </summary>
		public int BuyAllCost {
			get {
				int favorCost = 0;
				foreach(var part in this)
					if(!part.HasEnoughQuantity)
						favorCost += part.BuyNowFavorCost;
				
				return favorCost;
			}
		}
		
		public bool NeedsParts {
			get {
				foreach(var part in this)
					if(!part.HasEnoughQuantity)
						return true;
				
				return false;
			}
		}
		
		public bool AllPartsUnlocked {
			get {
				foreach(var part in this)
					if(!part.IsUnlocked)
						return false;
				return true;
			}
		}
		
		/// <summary>
		/// True only when something is missing and every missing part is a currency; false when
		/// nothing is missing.
		/// </summary>
		public bool NeedsOnlyCurrency {
			get {
				bool needsMissingItems = false, needsNonCurrencies = false;
				foreach(var part in this) {
					if(!part.HasEnoughQuantity) {
						needsMissingItems = true;
						if(!part.IsCurrency)
							needsNonCurrencies = true;
					}
				}
				return needsMissingItems && !needsNonCurrencies;
			}
		}

		public List<ConstructablePart> GetMissingParts() {
			List<ConstructablePart> result = new List<ConstructablePart>();
			foreach(var part in this)
				if(!part.HasEnoughQuantity)
					result.Add(part);
			
			return result;
		}

		public void GrantAll() {
			foreach(var part in this)
				part.GrantAll();
		}
		
		/// <summary>
		/// Stops at the first part that fails, and parts already spent are not restored.
		/// </summary>
		public bool SpendAll() {
			foreach(var part in this)
				if(!part.SpendAll())
					return false;
			
			return true;
		}

		/// <summary>
		/// A quantity of zero or below is ignored.
		/// </summary>
		public void AppendCurrencyPart(CurrencyManager.CurrencyType type, int quantity) {
			if(quantity > 0) {
				var partFactory = ConstructablePartFactory.GetFactory();
				var part = partFactory.MakeConstructablePart(type, quantity);
				this.Add(part);
			}
		}
		
		public void AppendPart(int partId, int quantity) {
			if(quantity > 0) {
				var partFactory = ConstructablePartFactory.GetFactory();
				var part = partFactory.MakeConstructablePart(partId, quantity);
				this.Add(part);
			}
		}
		
		public void AppendParts(IEnumerable<ItemPartMessage> partMessages) {
			var partFactory = ConstructablePartFactory.GetFactory();
			foreach (var partMessage in partMessages) {
				if(partMessage.quantity > 0) {
					var part = partFactory.MakeConstructablePart(partMessage.partId, partMessage.quantity);
					this.Add(part);
				}
			}
		}
		
		/// <summary>
		/// Flattens every part's PurchaseItemList into two parallel lists, where index i of itemIds
		/// pairs with index i of quantities.
		/// </summary>
		public Core.ChangeEvents.BuyAllItemsChangeEventMessage CreateBuyAllItemsChangeEventMessage(Core.ChangeEvents.BuyAllItemsChangeEventSource source = Core.ChangeEvents.BuyAllItemsChangeEventSource.UNKNOWN) {
			var ret = new Core.ChangeEvents.BuyAllItemsChangeEventMessage(source);
			ret.itemIds = new List<int>();
			ret.quantities = new List<int>();
			foreach(var part in this) {
				foreach(var item in part.PurchaseItemList) {
					ret.itemIds.Add(item.itemId);
					ret.quantities.Add(item.quantity);
				}
			}
			return ret;
		}
	}
	
	/// <summary>
	/// Adds its own PrefabLoader in Awake and destroys it in OnDestroy; Awake loads at once only if
	/// a prefab name is already set.
	/// </summary>
	public class ItemInstantiator : MonoBehaviour {
		public GameObject fallbackPrefab;

		private PrefabLoader _instantiator;
		private string _prefabName;

		public string prefix = "item";
		
		void Awake() {
			_instantiator = gameObject.AddComponent<PrefabLoader>();
			if(string.IsNullOrEmpty(this._prefabName))
				return;
			
			InstantiateItem();
		}
		
		void OnDestroy() {
			if(this._instantiator != null)
				Destroy(this._instantiator);
		}

		/// <summary>
		/// Example: prefix "item" and id 42 give "item_42"; an id of 0 or below, or an empty
		/// prefix, gives null.
		/// </summary>
		public string DefaultItemPrefabName(int itemId) {
			if(itemId <= 0 || string.IsNullOrEmpty(this.prefix))
				return null;

			return this.prefix + "_" + itemId;
		}

		public void InstantiateItem(int itemId) {
			InstantiateItem(itemId, null);
		}

		public void InstantiateItem(int itemId, System.Action<GameObject> callback) {
			InstantiateItem(DefaultItemPrefabName(itemId), callback);
		}
		
		public void InstantiateItem(string prefabName, System.Action<GameObject> callback) {
			_prefabName = prefabName;
			InstantiateItemWithCallback(callback);
		}
		
		private void InstantiateItem() {
			InstantiateItemWithCallback(null);
		}
		
		/// <summary>
		/// A null name loads nothing, but the callback still receives null so callers hear back.
		/// </summary>
		private void InstantiateItemWithCallback(System.Action<GameObject> callback) {
			if(_prefabName != null) {
				_instantiator.InstantiateObject(_prefabName, fallbackPrefab, callback);
			} else if (callback != null) {
				callback.Invoke(null);
			}
		}
	}

	/// <summary>
	/// The outer dictionary is keyed by schedule name; each schedule maps int keys to the grants at
	/// that threshold.
	/// </summary>
	[System.Serializable]
	[Core.Protobuf.ProtoContractTemplate]
	public class ItemGrantSchedulesMessage : Core.Protobuf.ProtobufDictionary<string, ItemGrantScheduleMessage> {}

	[System.Serializable]
	[Core.Protobuf.ProtoContractTemplate]
	public class ItemGrantScheduleMessage : Core.Protobuf.ProtobufDictionary<int, ItemGrantsAtThresholdMessage> {}

	[System.Serializable]
	[ProtoBuf.ProtoContract]
	public class ItemGrantsAtThresholdMessage : Core.Protobuf.ProtobufMessage {
		/// <summary>
		/// The ProtoMember numbers are the protobuf wire tags, so changing them breaks reading data
		/// written before.
		/// </summary>
		[ProtoBuf.ProtoMember(1)]
		public int thresholdValue;
		
		[ProtoBuf.ProtoMember(2)]
		public List<ItemQuantityMessage> itemsToGrant;
	}

	/// <summary>
	/// Subscribes to game-context updates in Awake and unsubscribes in OnDestroy. It refreshes only
	/// when the updated keys include its constant, and the refresh is an empty hook for subclasses.
	/// </summary>
	public class ItemGrantSchedules : Core.GameContextModel<ItemGrantSchedulesMessage, ItemGrantSchedules> {
		public const string ITEM_GRANT_SCHEDULES_GAME_CONTEXT_MODEL_KEY = "ItemGrantSchedules";

		public ItemGrantSchedulesMessage GetSchedules() {
			return this.Data;
		}

		/// <summary>
		/// Returns null when the key is absent.
		/// </summary>
		public ItemGrantScheduleMessage GetScheduleForKey(string scheduleKey) {
			ItemGrantScheduleMessage scheduleMessage = null;
			this.Data.data.TryGetValue(scheduleKey, out scheduleMessage);
			return scheduleMessage;
		}

		void Awake() {
			Core.GameContext.GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated;
		}
		
		protected override void OnDestroy() {
			Core.GameContext.GameContextController.OnGameContextUpdated -= HandleOnGameContextUpdated;
		}

		protected void HandleOnGameContextUpdated(Dictionary<string, object> updatedKeys) {
			if(updatedKeys.ContainsKey(ITEM_GRANT_SCHEDULES_GAME_CONTEXT_MODEL_KEY)) {
				RefreshItemGrantSchedules();
			}
		}

		protected virtual void RefreshItemGrantSchedules() {}
	}
	
	// UserScheduledItemGrantsMessage is a dictionary; keys are schedule names (ideally matching those in the ItemGrantSchedulesMessage, the values are dictionaries from thresholds -> items granted at that threshold for the given schedule
	[System.Serializable]
	[Core.Protobuf.ProtoContractTemplate]
	public class UserScheduledItemGrantsMessage : Core.Protobuf.ProtobufDictionary<string, UserScheduledItemGrantsPerScheduleMessage> {}
	
	[System.Serializable]
	[Core.Protobuf.ProtoContractTemplate]
	public class UserScheduledItemGrantsPerScheduleMessage : Core.Protobuf.ProtobufDictionary<int, UserScheduledItemGrantPerThresholdMessage> {}
	
	[System.Serializable]
	[ProtoBuf.ProtoContract]
	public class UserScheduledItemGrantPerThresholdMessage : Core.Protobuf.ProtobufMessage {
		[ProtoBuf.ProtoMember(1)]
		public List<ItemQuantityMessage> itemQuantities;
	}
}
