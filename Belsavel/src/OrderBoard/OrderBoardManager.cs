using System.Collections.Generic;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.Currency;
using Belsavel.Items;
using Belsavel.Loot;
using Belsavel.OrderBoard.ChangeEvents;
using Belsavel.Rewards;
using UnityEngine;

namespace Belsavel.OrderBoard
{
	/// <summary>
	/// The order board: slots (OrderSlotList) each hold an order, items from storage fill its
	/// requirements, and a filled order is completed for its rewards. Completing, completing the
	/// rest for favor or discarding an order puts the next ticket of the queue (OrderTicketList)
	/// into the slot, which then cools down; the cooldown can be skipped for favor. Each action
	/// sends its change event.
	/// </summary>
	public class OrderBoardManager : Singleton<OrderBoardManager>, IOrderSlotDataSource
	{
		/// <summary>
		/// Seconds a slot waits before it takes its next order.
		/// </summary>
		public int slotCooldownSeconds = 600;

		/// <summary>
		/// Favor to skip a whole cooldown; a partly passed cooldown costs its share.
		/// </summary>
		public int speedUpFavorCost = 10;

		/// <summary>
		/// Raised with the slot id after any action changed the slot.
		/// </summary>
		public static event System.Action<int> OnSlotChanged = delegate { };

		#region IOrderSlotDataSource

		/// <summary>
		/// The slot is ready and every requirement of its order is filled.
		/// </summary>
		public bool CanCompleteSlot(int slotId)
		{
			SingleOrderSlotMessage slot = GetSlot(slotId);
			return slot != null && IsReady(slot) && slot.ticketInfos != null && MissingCount(slot) == 0;
		}

		/// <summary>
		/// The slot is ready, part of its order is missing and the player has the favor for it.
		/// </summary>
		public bool CanPartialCompleteSlot(int slotId)
		{
			SingleOrderSlotMessage slot = GetSlot(slotId);
			if (slot == null || !IsReady(slot) || MissingCount(slot) == 0) {
				return false;
			}
			return CurrencyManager.Instance.CheckIfUserCanAfford(GetPartialCompleteFavorCost(slotId), CurrencyManager.CurrencyType.FAVORPOINTS);
		}

		/// <summary>
		/// The missing items at their favor price.
		/// </summary>
		public int GetPartialCompleteFavorCost(int slotId)
		{
			SingleOrderSlotMessage slot = GetSlot(slotId);
			if (slot == null || slot.ticketInfos == null) {
				return 0;
			}
			int cost = 0;
			foreach (SingleOrderItemRequirementMessage requirement in slot.ticketInfos) {
				int missing = requirement.requiredCount - requirement.fulfilledCount;
				if (missing <= 0) {
					continue;
				}
				ICellBoardItemMessage item = CellBoardItemList.Instance.LoadById(requirement.itemId);
				if (item != null) {
					cost += item.CellBoardItem.favorCost * missing;
				}
			}
			return cost;
		}

		/// <summary>
		/// Seconds until the slot takes its next order; 0 when it is ready.
		/// </summary>
		public long GetCooldownForSlot(int slotId)
		{
			SingleOrderSlotMessage slot = GetSlot(slotId);
			if (slot == null) {
				return 0;
			}
			return System.Math.Max(slot.readyTime - TimeUtils.Now, 0);
		}

		/// <summary>
		/// What completing the slot's order gives: its coins, experience and favor.
		/// </summary>
		public List<IReward> GetLootRewards(int slotId)
		{
			SingleOrderSlotMessage slot = GetSlot(slotId);
			RewardDescriptor descriptor = new RewardDescriptor();
			if (slot != null && slot.rewards != null) {
				descriptor.Cash = slot.rewards.coinCount;
				descriptor.Experience = slot.rewards.expCount;
				descriptor.FavorPoints = slot.rewards.favorCount;
			}
			return RewardFactoryManager.GetFactory().MakeRewardsWithDescriptor(descriptor);
		}

		/// <summary>
		/// The cooldown's remaining share of speedUpFavorCost; 0 when the slot is ready.
		/// </summary>
		public int GetFavorCostToSpeedUpSlot(int slotId)
		{
			SingleOrderSlotMessage slot = GetSlot(slotId);
			long remaining = GetCooldownForSlot(slotId);
			if (remaining <= 0) {
				return 0;
			}
			int cooldown = (int)System.Math.Max(slot.readyTime - slot.startTime, remaining);
			return CurrencyConverterFactory.GetFactory().ProratedFertilizeCost(cooldown, speedUpFavorCost, (int)remaining);
		}

		#endregion

		#region Actions

		/// <summary>
		/// Moves items from storage into the slot's order, each up to what its requirement still
		/// misses and what storage holds. False when nothing could be added.
		/// </summary>
		public bool AddQuantity(int slotId, KeyValuePair<int, int>[] itemIdCounts)
		{
			SingleOrderSlotMessage slot = GetSlot(slotId);
			if (slot == null || !IsReady(slot) || slot.ticketInfos == null) {
				return false;
			}

			List<KeyValuePair<int, int>> added = new List<KeyValuePair<int, int>>();
			foreach (KeyValuePair<int, int> itemIdCount in itemIdCounts) {
				SingleOrderItemRequirementMessage requirement = GetRequirement(slot, itemIdCount.Key);
				if (requirement == null) {
					continue;
				}
				int count = Mathf.Min(itemIdCount.Value, requirement.requiredCount - requirement.fulfilledCount);
				count = Mathf.Min(count, BoardStorageManager.Instance.GetNumberInStorage(itemIdCount.Key));
				if (count <= 0 || !BoardStorageManager.Instance.UnstoreItem(itemIdCount.Key, count)) {
					continue;
				}
				requirement.fulfilledCount += count;
				added.Add(new KeyValuePair<int, int>(itemIdCount.Key, count));
			}

			if (added.Count == 0) {
				return false;
			}
			ChangeEventController.Instance.AddChangeEvent(new OrderBoardAddQuantityChangeEventMessage(slotId, added.ToArray()));
			OnSlotChanged(slotId);
			return true;
		}

		/// <summary>
		/// The order view's add button: one item of the slot's order, count of it from storage.
		/// </summary>
		public bool AddQuantity(int slotId, int itemId, int count)
		{
			return AddQuantity(slotId, new[] { new KeyValuePair<int, int>(itemId, count) });
		}

		/// <summary>
		/// Gives the filled order's rewards and its loot, and puts the next ticket into the slot.
		/// </summary>
		public bool CompleteSlot(int slotId)
		{
			if (!CanCompleteSlot(slotId)) {
				return false;
			}
			SingleOrderSlotMessage slot = GetSlot(slotId);
			Dictionary<int, int> lootDropIds = GiveOrderRewards(slot, typeof(OrderBoardCompleteOrderChangeEventMessage).Name);
			string nextTicketId = TakeNextTicket(slot);

			OrderBoardCompleteOrderChangeEventMessage changeEvent = new OrderBoardCompleteOrderChangeEventMessage();
			changeEvent.Initialize(slotId, nextTicketId, lootDropIds);
			ChangeEventController.Instance.AddChangeEvent(changeEvent);
			OnSlotChanged(slotId);
			return true;
		}

		/// <summary>
		/// Completes an order that is only partly filled, paying favor for the missing items.
		/// </summary>
		public bool PartialCompleteSlot(int slotId)
		{
			if (!CanPartialCompleteSlot(slotId)) {
				return false;
			}
			int favorCost = GetPartialCompleteFavorCost(slotId);
			if (!CurrencyManager.Instance.SpendCurrency(favorCost, CurrencyManager.CurrencyType.FAVORPOINTS)) {
				return false;
			}
			SingleOrderSlotMessage slot = GetSlot(slotId);
			Dictionary<int, int> lootDropIds = GiveOrderRewards(slot, typeof(OrderBoardCompletePartialOrderChangeEventMessage).Name);
			string nextTicketId = TakeNextTicket(slot);

			OrderBoardCompletePartialOrderChangeEventMessage changeEvent = new OrderBoardCompletePartialOrderChangeEventMessage();
			changeEvent.Initialize(slotId, nextTicketId, favorCost, lootDropIds);
			ChangeEventController.Instance.AddChangeEvent(changeEvent);
			OnSlotChanged(slotId);
			return true;
		}

		/// <summary>
		/// Drops the slot's order without rewards (items already given stay given) and puts the
		/// next ticket into the slot.
		/// </summary>
		public bool DiscardTicket(int slotId)
		{
			SingleOrderSlotMessage slot = GetSlot(slotId);
			if (slot == null || !IsReady(slot)) {
				return false;
			}
			string nextTicketId = TakeNextTicket(slot);
			ChangeEventController.Instance.AddChangeEvent(new OrderBoardDiscardTicketChangeEventMessage(slotId, nextTicketId));
			OnSlotChanged(slotId);
			return true;
		}

		/// <summary>
		/// Ends the slot's cooldown now for its favor cost.
		/// </summary>
		public bool SpeedUpSlot(int slotId)
		{
			int favorCost = GetFavorCostToSpeedUpSlot(slotId);
			if (favorCost <= 0 || !CurrencyManager.Instance.SpendCurrency(favorCost, CurrencyManager.CurrencyType.FAVORPOINTS)) {
				return false;
			}
			GetSlot(slotId).readyTime = TimeUtils.Now;
			ChangeEventController.Instance.AddChangeEvent(new SpeedUpOrderBoardCooldownChangeEventMessage(slotId, favorCost));
			OnSlotChanged(slotId);
			return true;
		}

		#endregion

		private SingleOrderSlotMessage GetSlot(int slotId)
		{
			if (OrderSlotList.Instance.Data == null) {
				return null;
			}
			foreach (SingleOrderSlotMessage slot in OrderSlotList.Instance.Slots) {
				if (slot.id == slotId) {
					return slot;
				}
			}
			return null;
		}

		private static bool IsReady(SingleOrderSlotMessage slot)
		{
			return slot.readyTime <= TimeUtils.Now;
		}

		private static int MissingCount(SingleOrderSlotMessage slot)
		{
			int missing = 0;
			if (slot.ticketInfos != null) {
				foreach (SingleOrderItemRequirementMessage requirement in slot.ticketInfos) {
					missing += Mathf.Max(requirement.requiredCount - requirement.fulfilledCount, 0);
				}
			}
			return missing;
		}

		private static SingleOrderItemRequirementMessage GetRequirement(SingleOrderSlotMessage slot, int itemId)
		{
			foreach (SingleOrderItemRequirementMessage requirement in slot.ticketInfos) {
				if (requirement.itemId == itemId) {
					return requirement;
				}
			}
			return null;
		}

		/// <summary>
		/// Applies the order's rewards, then rolls the loot the loot tables attach to this change
		/// event's name and grants it; returns the dropped loot ids with their counts.
		/// </summary>
		private Dictionary<int, int> GiveOrderRewards(SingleOrderSlotMessage slot, string changeEventName)
		{
			foreach (IReward reward in GetLootRewards(slot.id)) {
				reward.Apply();
			}

			List<string> lootEntryKeys = new List<string>();
			if (ItemLootList.Instance.Data != null) {
				foreach (ItemLootMessage itemLoot in ItemLootList.Instance.LoadByChangeEventName(changeEventName)) {
					lootEntryKeys.AddRange(itemLoot.lootEntryKeys);
				}
			}
			List<ILootDropMessage> lootDrops = new List<ILootDropMessage>();
			if (lootEntryKeys.Count > 0) {
				LootManager.Instance.SelectLootForLootEntries(lootEntryKeys, changeEventName + slot.id + slot.startTime, lootDrops);
			}
			return LootManager.Instance.GiveRewardsForLootDrops(lootDrops, Vector3.zero);
		}

		/// <summary>
		/// The top ticket of the queue becomes the slot's order, after the cooldown; with an empty
		/// queue the slot is left without requirements. Returns the ticket's id, or null.
		/// </summary>
		private string TakeNextTicket(SingleOrderSlotMessage slot)
		{
			SingleOrderTicketMessage ticket = OrderTicketList.Instance.PopTopTicket();
			slot.startTime = TimeUtils.Now;
			slot.readyTime = slot.startTime + slotCooldownSeconds;
			slot.ticketInfos = ticket != null ? ticket.itemRequirements : null;
			slot.rewards = ticket != null ? ticket.rewards : null;
			slot.name = ticket != null ? ticket.name : null;
			return ticket != null ? ticket.id : null;
		}
	}
}
