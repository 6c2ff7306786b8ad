/*
 * Keeps the player's boost inventory and handles buying boosts, applying them before a game and
 * targeting them on the board. Counts live in availableBoosts, keyed by boost instance.
 * GetBoostForItem reuses the stored instance for a bonus type, so lookups for one type land on one
 * entry. Targeted boosts are staged with StageBoostPendingSelection and resolved on touch-up by
 * WaitingForTouchSelection. Purchases and pre-game boosts are recorded in the board's level state.
 */
using System;
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Game.Boosts;
using Belsavel.InputHandling;
using Belsavel.Puzzle;
using UnityEngine;

namespace Belsavel.Game
{
	public class BoostController : Singleton<BoostController>
	{
		public Dictionary<IBoost, int> availableBoosts = new Dictionary<IBoost, int>();
		
		private bool _waitingForSlotSelection = false;
		private IBoost _pendingBoost = null;
		private GameObject _boostActivationEffect;
		
		private GameObject _boardBackground;
		private AppBoardController _boardController;
		
		public event Action OnBoostsUpdatedEvent = delegate () {};

		private GameObject BoardBackground {
			get { 
				// Destroyed Unity objects compare equal to null, so the cached lookup is done
				// again once the object goes away.
				if (_boardBackground == null) {
					_boardBackground = GameObject.FindGameObjectWithTag("BoardBackground");
				}
				return _boardBackground;
			}
		}

		private AppBoardController BoardController {
			get { 
				if (_boardController == null) {
					_boardController = GameObject.FindGameObjectWithTag(AppGameController.BOARD_CONTROLLER_TAG).GetComponent<AppBoardController>();
				}
				return _boardController;
			}
		}

		public int QuantityOfBoost(IBoost boost)
		{
			if (boost == null) {
				return -1;
			}

			// TryGetValue writes 0 into quantity when the boost is missing, so only a null boost
			// returns -1.
			int quantity = -1;
			availableBoosts.TryGetValue(boost, out quantity);

			return quantity;
		}

		public bool PurchaseBoost(IBoost boost, int quantity)
		{
			if (!ItemManager.BuyItem(boost.Item, quantity, null)) {
				return false;
			}

			AddOrApplyBoosts(boost, quantity);
			return true;
		}

		public bool PurchasePreGameBoost(IBoost boost, int quantity)
		{
			if (!ItemManager.BuyItem(boost.Item, quantity, null)) {
				return false;
			}
			
			// Pre-game purchases are only stored here; ApplyPreGameBoosts later uses the instant
			// ones and records the tracking.
			AddBoost(boost, quantity);
			return true;
		}

		public IBoost GetBoostForItemId(int itemId)
		{
			AppItemMessage item = Singleton<AppItemList>.Instance.LoadById(itemId);
			if (item == null) {
				return null;
			}
			return GetBoostForItem(item);
		}

		public IBoost GetBoostForItem(AppItemMessage item)
		{
			IBoost boost = null;

			// A stored instance with the same bonus type is preferred so the result matches a
			// dictionary key. Otherwise a new instance is built and tied to the item, and a bonus
			// type not listed gives null.
			foreach (var availableBoostKey in availableBoosts) {
				if (availableBoostKey.Key.Item.bonusType == item.bonusType) {
					boost = availableBoostKey.Key;
					break;
				}
			}

			if (boost == null) {
				switch (item.bonusType) {
					case BonusType.BonusTypeExtraMoves:
						boost = new Belsavel.Game.Boosts.BoostExtraMoves();
						break;
					case BonusType.BonusTypeCrossBlaster:
						boost = new Belsavel.Game.Boosts.BoostCrossBlaster();
						break;
					case BonusType.BonusTypeTypeDestroyer:
						boost = new Belsavel.Game.Boosts.BoostTypeDestroyer();
						break;
					case BonusType.BonusTypeTileRemover:
						boost = new Belsavel.Game.Boosts.BoostTileRemover();
						break;
				}
				if (boost != null) {
					boost.Item = item;
				}
			}
			return boost;
		}


		public void AddBoost(IBoost boost, int quantity)
		{
			if (availableBoosts.ContainsKey(boost)) {
				availableBoosts.Update(boost, QuantityOfBoost(boost) + quantity);
			}
			else {
				availableBoosts.Add(boost, quantity);
			}
			OnBoostsUpdatedEvent();
		}

		public void RemoveSingleBoost(IBoost boost)
		{
			// Clamped at zero, so removing from an empty or missing entry stores 0 and the entry
			// stays in the dictionary.
			int quantity = Mathf.Max(QuantityOfBoost(boost) - 1, 0);
			availableBoosts.Update(boost, quantity);
			OnBoostsUpdatedEvent();
		}
		
		public void ApplyPreGameBoosts()
		{
			// Iterates over a copy because AttemptToUse calls RemoveSingleBoost, which changes
			// availableBoosts, and changing a dictionary while enumerating it throws.
			Dictionary<IBoost, int> availableBoostsCopy = new Dictionary<IBoost, int>(availableBoosts);
			foreach (var boost in availableBoostsCopy) {
				AddToBoostPurchaseTracking(boost.Key, boost.Value);
				
				if (boost.Value > 0 && boost.Key.GetUseMethod() == UseMethod.UseMethodInstant) {
					boost.Key.AttemptToUse();
				}
			}
		}

		public void ClearAllBoosts()
		{
			availableBoosts.Clear();
			OnBoostsUpdatedEvent();
		}

		public void StageBoostPendingSelection(IBoost boost)
		{
			// If the user wants to cancel the boost, deselect it
			if (boost == _pendingBoost) {
				boost = null;
			}

			_pendingBoost = boost;
			_waitingForSlotSelection = boost != null;

			AddOrRemoveBoostActivatedBoardEffect();
		}

		public bool WaitingForTouchSelection(AppPuzzleBoard board)
		{
			// Returns false when nothing is pending, or when the boost rejects the chosen slot,
			// which leaves it pending. Otherwise it returns true, including while the finger is
			// still down and when the touch-up misses a valid slot.
			if (!_waitingForSlotSelection) {
				return _waitingForSlotSelection;
			}
			
			if (!TouchInput.IsTouchUp) {
				return true;
			}
			Vector2 touchPositionValue = TouchInput.TouchPosition;
			
			TileSlot slot = board.SlotAtTouchPosition(touchPositionValue);
			
			if (slot != null && Singleton<AppGameController>.Instance.ValidBoostSlotSelectedForTutorial(slot)) {

				if (!_pendingBoost.AttemptToUse(slot, BoardController)) {
					return false;
				}

				TutorialAction.OnBoostUsedOnSlot(_pendingBoost);
				
				_waitingForSlotSelection = false;
				_pendingBoost = null;
				
				AddOrRemoveBoostActivatedBoardEffect();
			}
			return true;
		}

		private void AddOrApplyBoosts(IBoost boost, int quantity)
		{
			// Instant boosts are used once straight away and not stored, whatever the quantity.
			if (boost.GetUseMethod() == UseMethod.UseMethodInstant) {
				boost.AttemptToUse();
			}
			else {
				BoostController.Instance.AddBoost(boost, quantity);
			}

			AddToBoostPurchaseTracking(boost, quantity);
		}
		
		private void AddToBoostPurchaseTracking(IBoost boost, int quantity)
		{
			// One entry per unit: buying 3 of an item whose favorCost is above 0 adds its item id
			// 3 times to both lists.
			for (int i = 0; i < quantity; ++i) {
				BoardController.levelState.allItemsUsed.Add(boost.Item.BaseItem.itemId);
		
				if (boost.Item.favorCost > 0) {
					BoardController.levelState.allPaidItemsUsed.Add(boost.Item.BaseItem.itemId);
				}
			}
		}

		private void AddOrRemoveBoostActivatedBoardEffect()
		{
			string boostActivatedEffectName = AssetRegistry.Instance.GetAssetName("BOOST_ACTIVATED");
			// The effect loads through a callback, so the field stays null until the prefab
			// arrives. Any existing effect is handed back to the object pool.
			if (_boostActivationEffect == null && _waitingForSlotSelection) {
				PrefabLoader.InstantiateOnObject(BoardBackground, boostActivatedEffectName, delegate(GameObject loadedObject){
					_boostActivationEffect = loadedObject;
				});
			}
			else if (_boostActivationEffect != null) {
				Singleton<ObjectPool>.Instance.AddObject(_boostActivationEffect, boostActivatedEffectName, 10);
				_boostActivationEffect = null;
			}
		}
	}
}
