/*
 * A base for game-context models that rebuild item summaries. A rebuild happens only when a
 * context update contains the "ItemSummaries" key. Subclasses override RefreshSummaries, which
 * does nothing here. The subscription is added in Awake and removed in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using Belsavel.Core;
using Belsavel.Core.GameContext;
using Belsavel.Items;

namespace Belsavel.CellBoard {
	public abstract class ItemSummaries<S> : GameContextModel<ItemSummariesMessage, S> where S : MonoBehaviour {
		private const string ITEM_SUMMARIES_GAME_CONTEXT_MODEL_KEY = "ItemSummaries";
		
		private void Awake() {
			GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated;
		}
		
		protected override void OnDestroy() {
			GameContextController.OnGameContextUpdated -= HandleOnGameContextUpdated;
		}
		
		protected void HandleOnGameContextUpdated (Dictionary<string, object> updatedKeys) {
			if (updatedKeys.ContainsKey(ITEM_SUMMARIES_GAME_CONTEXT_MODEL_KEY)) {
				RefreshSummaries();
			}
		}
		
		protected virtual void RefreshSummaries() {
			
		}
	}
}
