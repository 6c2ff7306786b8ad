/*
 * Drives one reward popup on screen. It takes its sprite, a random horizontal tween target and its
 * lifetime from the controller. Once the popup starts showing, it waits out that lifetime and then
 * collects its own reward. A click instead collects every visible reward through the manager.
 */
using System.Collections;
using Belsavel.Core;
using Belsavel.CellBoard;
using Belsavel.Rewards;
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.UI
{
	public class InteractiveRewardView : MonoBehaviour, IConfigurable<InteractiveRewardViewController>, IViewEventSubscriber, IViewShowBeginSubscriber
	{
		InteractiveRewardViewController _controller;
		float _dooberDuration;

		[SerializeField] TweenRectTranslationPoints _xTweenTranslation;
		[SerializeField] Image _image;

		void Awake() {
			// Subscribing here is what delivers OnViewShowBegin, which starts the expiry timer.
			this.GetOrAddComponent<ViewShowHideHelper>().Subscribe(this);
		}

		void OnDestroy() {
			GetComponent<ViewShowHideHelper>().Unsubscribe(this);
		}

		public void OnViewShowBegin(GameObject view) {
			StartCoroutine(CollectWhenExpired());
		}

		public void Configure(InteractiveRewardViewController controller) {
			_controller = controller;

			_xTweenTranslation.TargetLocalPosition = _controller.RandomizedXOffset();

			_image.AsyncLoadSprite(controller.spriteName);
			_dooberDuration = controller.DooberDuration;
		}

		public void OnClick() {
			_controller.CollectAllInteractiveRewards();
		}

		IEnumerator CollectWhenExpired() {
			yield return new WaitForSeconds(_dooberDuration);
			_controller.Collect();
		}
	}
}
