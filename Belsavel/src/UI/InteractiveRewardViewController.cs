/*
 * Owns the popup for one reward. ShowView has the main view manager create the popup
 * asynchronously; the callback attaches a follower to the target transform, configures the view,
 * registers with InteractiveRewardManager and shows the popup. Collect shows floating text,
 * applies the reward and hides the popup. On dismissal the controller unregisters, removes the
 * view component and clears its popup reference.
 */
using Belsavel.Core;
using Belsavel.Rewards;
using UnityEngine;

namespace Belsavel.UI
{
	public class InteractiveRewardViewController : IViewEventSubscriber, IViewDismissSubscriber {
		const string kPrefabName = "Doober";
		const string kFloatingTextPrefab = "FloatingText";
		const string kXMovementChildName = "xMovement";
		const float kMaxXMovement = 50.0f;
		const float kMaxYMovement = 10.0f;

		Popup _popup;
		IReward _reward;
		Transform _targetTransfrom;

		public float DooberDuration {
			get;
			private set;
		}

		public string spriteName;

		public InteractiveRewardViewController(Transform targetTransfrom, IReward reward, float dooberDuration) {
			_targetTransfrom = targetTransfrom;
			_reward = reward;
			spriteName = _reward.DisplayInteractiveSpriteName();
			DooberDuration = dooberDuration;
		}

		public void Collect() {
			// Relies on _popup, which is null before the create callback runs and again after
			// dismissal. The floating text is a plus sign followed by the reward's display text,
			// placed at a random vertical offset from the popup.
			UISpaceFloatingTextViewController.Present(new UISpaceFloatingTextViewController(kFloatingTextPrefab, _popup.transform.position + RandomizedYOffset(), string.Format("+{0}",_reward.DisplayText()), null));
			_reward.Apply();
			_popup.Hide();
		}

		public static void Present(InteractiveRewardViewController controller) {
			controller.ShowView();
		}

		void ShowView() {
			ViewManagerRegistry.MainViewManager.Create<Popup>(kPrefabName, popup => {
				_popup = popup;
				_popup.SubscribeToViewEvents(this);

				FollowTransformUIObject followUI = popup.gameObject.AddComponent<FollowTransformUIObject>();
				followUI.TargetTransform = _targetTransfrom;

				var view = popup.gameObject.GetOrAddComponent<InteractiveRewardView>();
				view.Configure(this);

				Belsavel.CellBoard.InteractiveRewardManager.Instance.RegisterInteractiveRewardViewController(this);
				_popup.Show();
			});
		}

		public Vector3 RandomizedXOffset() {
			// Random.Range gives -50 to 50, and scaling by 1.25 widens that to -62.5 to 62.5 units
			// along x.
			return Vector3.right * Random.Range(-kMaxXMovement,kMaxXMovement) * 1.25f;
		}

		public Vector3 RandomizedYOffset() {
			// Random.Range gives -10 to 10, and scaling by 2 makes it -20 to 20 units along y.
			return Vector3.up * Random.Range(-kMaxYMovement,kMaxYMovement) * 2f;
		}

		public void CollectAllInteractiveRewards() {
			Belsavel.CellBoard.InteractiveRewardManager.Instance.CollectAllInteractiveRewards();
		}

		public void OnViewDismiss(GameObject view) {
			Belsavel.CellBoard.InteractiveRewardManager.Instance.UnregisterInteractiveRewardViewController(this);
			_popup.gameObject.RemoveComponent<InteractiveRewardView>();
			_popup.UnsubscribeToViewEvents(this);
			_popup = null;
		}
	}
}
