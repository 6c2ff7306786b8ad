using System.Collections.Generic;
using UnityEngine;
using Belsavel.Core;
using Belsavel.Core.GameContext;

namespace Belsavel.Items
{
	public class UserScheduledItemGrantList : GameContextModel<UserScheduledItemGrantsMessage, UserScheduledItemGrantList>
	{
		public const string USER_SCHEDULED_ITEM_GRANT_GAME_CONTEXT_MODEL_KEY = "UserScheduledItemGrant";

		/// <summary>
		/// Gets a copied dictionary of granted items for the given schedule at the given threshold.
		/// Changes to this dictionary will not change the underlying model of UserScheduledItemGrantList.
		/// </summary>
		/// <returns>Granted items for given schedule.</returns>
		/// <param name="scheduleKey">Schedule key.</param>
		/// <param name="thresholdId">Threshold identifier.</param>
		public Dictionary<int, int> GetGrantedItemsForScheduleAtThreshold( string scheduleKey, int thresholdId )
		{
			// The result is always a new dictionary, so a missing schedule or threshold yields an
			// empty map, never null.
			Dictionary<int, int> itemQuantities = new Dictionary<int, int>();

			UserScheduledItemGrantsPerScheduleMessage grantsPerSchedule = null;
			Data.data.TryGetValue( scheduleKey, out grantsPerSchedule );
			if( grantsPerSchedule != null )
			{
				UserScheduledItemGrantPerThresholdMessage grantPerThreshold = null;
				grantsPerSchedule.data.TryGetValue( thresholdId, out grantPerThreshold );
				if( grantPerThreshold != null && grantPerThreshold.itemQuantities != null && grantPerThreshold.itemQuantities.Count > 0 )
				{
					for (int i = 0; i < grantPerThreshold.itemQuantities.Count; i++)
					{
						ItemQuantityMessage itemQuantityPair = grantPerThreshold.itemQuantities[i];
						// Indexer assignment rather than Add, so a duplicate itemId in the list
						// keeps the last quantity instead of throwing.
						itemQuantities[itemQuantityPair.itemId] = itemQuantityPair.quantity;
					}
				}
			}

			return itemQuantities;
		}

		/// <summary>
		/// Adds the item grant with supplied quantity. If item already in grant, then just increments quantity.
		/// If scheduleKey or thresholdId not in the model yet, then that key/thresholdId will be created for you.
		/// This method directly modifies the underlying model of UserScheduledItemGrantList.
		/// </summary>
		/// <param name="scheduleKey">Schedule key.</param>
		/// <param name="thresholdId">Threshold identifier.</param>
		/// <param name="itemId">Item identifier.</param>
		/// <param name="quantity">Quantity.</param>
		public void AddItemGrant( string scheduleKey, int thresholdId, int itemId, int quantity )
		{
			// Retrieve dictionary for given scheduleKey. If null, create new dictionary and save it with scheduleKey.
			UserScheduledItemGrantsPerScheduleMessage grantsPerSchedule = null;
			// Missing schedule and threshold entries are created on demand, so the first grant for
			// a new key needs no setup by the caller.
			if( !Data.data.TryGetValue( scheduleKey, out grantsPerSchedule ) )
			{
				grantsPerSchedule = new UserScheduledItemGrantsPerScheduleMessage();
				Data.data.Add( scheduleKey, grantsPerSchedule );
			}

			// Retrieve dictionary for thresholdId. If null, create new dictionary and save it with thresholdId.
			UserScheduledItemGrantPerThresholdMessage grantPerThreshold = null;
			if( !grantsPerSchedule.data.TryGetValue( thresholdId, out grantPerThreshold ) )
			{
				grantPerThreshold = new UserScheduledItemGrantPerThresholdMessage();
				// The list is created here because AddItemGrant appends to it.
				grantPerThreshold.itemQuantities = new List<ItemQuantityMessage>();
				grantsPerSchedule.data.Add( thresholdId, grantPerThreshold );
			}
			if( grantPerThreshold.itemQuantities == null )
			{
				grantPerThreshold.itemQuantities = new List<ItemQuantityMessage>();
			}

			// Retrieve quantity pair for the item. If null, create new item/quantity pair. Increment/create item/quantity as needed.
			for( int i = 0; i < grantPerThreshold.itemQuantities.Count; i++ )
			{
				if( grantPerThreshold.itemQuantities[i].itemId == itemId )
				{
					grantPerThreshold.itemQuantities[i].quantity += quantity;
					return;
				}
			}
			grantPerThreshold.itemQuantities.Add( new ItemQuantityMessage(itemId, quantity) );
		}

		void Awake()
		{
			// The subscription must be removed in OnDestroy or a destroyed model would keep
			// receiving context updates.
			GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated;
		}

		protected override void OnDestroy()
		{
			GameContextController.OnGameContextUpdated -= HandleOnGameContextUpdated;
		}

		protected void HandleOnGameContextUpdated( Dictionary<string,object> updatedKeys )
		{
			if( updatedKeys.ContainsKey( USER_SCHEDULED_ITEM_GRANT_GAME_CONTEXT_MODEL_KEY ) )
			{
				RefreshUserScheduledItemGrants();
			}
		}

		/// <summary>
		/// Hook for subclasses; it runs only when the update carries this model's key.
		/// </summary>
		protected virtual void RefreshUserScheduledItemGrants()	{}
	}
}
