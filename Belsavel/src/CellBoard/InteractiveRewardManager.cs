/*
 * Turns a reward descriptor into on-screen reward popups anchored to a game object, and keeps the
 * visible ones in a list so that all of them can be collected at once. Show asks the current
 * factory for rewards and presents one controller per reward. Each controller adds itself to the
 * list once its popup is created and removes itself when the popup is dismissed.
 */
using System.Collections.Generic;
using UnityEngine;
using Belsavel.UI;
using Belsavel.Rewards;

namespace Belsavel.CellBoard
{
	public class InteractiveRewardManager : Singleton<InteractiveRewardManager> {
		const float kDooberDuration = 10.0f;
		List<InteractiveRewardViewController> _visibleRewards = new List<InteractiveRewardViewController>();

		InteractiveRewardManager() {}

		public void RegisterInteractiveRewardViewController(InteractiveRewardViewController controller) {
			_visibleRewards.Add(controller);
		}

		public void UnregisterInteractiveRewardViewController(InteractiveRewardViewController controller) {
			_visibleRewards.Remove(controller);
		}
		
		public void Show(IRewardDescriptor descriptor, GameObject gameObject) {
			List<IReward> rewards = RewardFactoryManager.GetFactory().MakeRewardsWithDescriptor(descriptor);
			foreach(IReward reward in rewards) { 
				AddReward(reward, gameObject);
			}
		}

		public void AddReward(IReward reward, GameObject gameObject) {
			InteractiveRewardViewController controller = new InteractiveRewardViewController(gameObject.transform, reward, kDooberDuration);
			InteractiveRewardViewController.Present(controller);
		}

		public void CollectAllInteractiveRewards() {
			// Loops over a snapshot, so controllers that remove themselves during collection
			// cannot change the list being enumerated.
			foreach(var reward in _visibleRewards.ToArray()) {
				reward.Collect();
			}
		}
	}
}
