/*
 * Shows a tooltip attached to a target RectTransform through a follow component, and each frame
 * keeps it on screen by flipping its offset across any border it crosses, then nudging it inside.
 * Touch events from TouchInput can hide it on a touch outside, on touch up, or after a drag beyond
 * a threshold. Hide is guarded so the hide runs once per show, and once it finishes the tooltip is
 * unparented and destroyed.
 */
using Belsavel.Core;
using Belsavel.InputHandling;
using UnityEngine;

namespace Belsavel.UI
{
	public class Tooltip : MonoBehaviour, IViewEventSubscriber, IViewHideEndSubscriber
	{
		[SerializeField]
		bool _hideOnTouchOutside = true;

		[SerializeField]
		bool _hideOnTouchUp;

		[SerializeField]
		bool _hideOnDrag;
		/// <summary>
		/// Set by Hide and cleared by ShowOnView; while it is set, Update stops repositioning and
		/// further Hide calls do nothing.
		/// </summary>
		bool _isHiding;

		/// <summary>
		/// Drag distance, in the units of TouchPosition, beyond which a move counts as a drag; with
		/// the default 50, a move of 60 hides the tooltip when _hideOnDrag is set.
		/// </summary>
		[SerializeField]
		float _dragThreshold = 50;

		public Vector2 Offset { get; set; }

		ViewShowHideHelper _viewShowHideHelper;

		RectTransform _rectTransform;
		RectTransform RectTransform
		{
			get
			{
				if (_rectTransform == null)
				{
					_rectTransform = GetComponent<RectTransform>();
				}

				return _rectTransform;
			}
		}

		FollowRectTransformUIObject _followBehaviour;
		FollowRectTransformUIObject FollowBehaviour
		{
			get
			{
				if (_followBehaviour == null)
				{
					_followBehaviour = this.GetOrAddComponent<FollowRectTransformUIObject>();
				}

				return _followBehaviour;
			}
		}

		Canvas _parentCanvas;
		Canvas ParentCanvas
		{
			get
			{
				if (_parentCanvas == null)
				{
					_parentCanvas = GetComponentInParent<Canvas>();
				}

				return _parentCanvas;
			}
		}

		ViewManager _parentViewManager;
		ViewManager ParentViewManager
		{
			get
			{
				if (_parentViewManager == null)
				{
					_parentViewManager = ViewManager.GetParentViewManager(transform);
				}

				return _parentViewManager;
			}
		}

		/// <summary>
		/// Position adjacent to the target, already scaled by the canvas; it keeps its previous
		/// value, zero at first, when ShowOnView gets no direction.
		/// </summary>
		Vector2 _position = Vector2.zero;
		Vector3 _touchDownPosition = Vector3.zero;

		void Awake()
		{
			_viewShowHideHelper = gameObject.GetOrAddComponent<ViewShowHideHelper>();

			SubscribeToViewEvents(this);

			// A touch already under way when the tooltip appears sets the start point, so drag
			// distance is measured from it.
			if (TouchInput.IsTouching)
			{
				_touchDownPosition = TouchInput.TouchPosition;
			}
			TouchInput.UnvalidatedTouchBegin += OnTouchBegin;
			TouchInput.UnvalidatedTouchMove += OnTouchMove;
			TouchInput.UnvalidatedTouchEnd += OnTouchEnd;
		}

		void Update()
		{
			if (_isHiding)
			{
				return;
			}

			Vector2 testPosition = _position + Offset;
			Vector2 screenSize = Vector2.zero;

			FollowBehaviour.Offset = testPosition;

			Core.RectExtensions.CollisionResult collisionResult = RectTransform.TestWorldCollision(ParentCanvas.transform as RectTransform, ref screenSize);
			// Flip left right and top bottom offsets if view crosses the screen border

			if (collisionResult.HasFlag(Core.RectExtensions.CollisionResult.Bottom)
				|| collisionResult.HasFlag(Core.RectExtensions.CollisionResult.Top))
			{
				// Flipping mirrors the offset across the target, so (30, 40) crossing the top
				// becomes (30, -40).
				testPosition.y *= -1.0f;
			}

			if (collisionResult.HasFlag(Core.RectExtensions.CollisionResult.Left)
				|| collisionResult.HasFlag(Core.RectExtensions.CollisionResult.Right))
			{
				testPosition.x *= -1.0f;
			}

			FollowBehaviour.Offset = testPosition;

			// Make sure the view is within the screen bounds
			collisionResult = RectTransform.TestWorldCollision(ParentCanvas.transform as RectTransform, ref screenSize);
			// The second test runs at the flipped offset, and the screenSize it produces is added
			// on top.
			FollowBehaviour.Offset = testPosition + screenSize;
		}

		void OnDestroy()
		{
			// Fail-safe for destroying tooltip without hiding the view
			_viewShowHideHelper.ViewDismiss();

			UnsubscribeToViewEvents(this);

			// TouchInput's events are static, so without unsubscribing they would keep calling
			// into a destroyed tooltip.
			TouchInput.UnvalidatedTouchBegin -= OnTouchBegin;
			TouchInput.UnvalidatedTouchMove -= OnTouchMove;
			TouchInput.UnvalidatedTouchEnd -= OnTouchEnd;
		}

		public void ShowOnView(RectTransform view, Core.Direction? direction = null)
		{
			_isHiding = false;

			if (direction != null)
			{
				// HACK: Apparently the canvas scale changes so we need to factor for that
				Vector3 canvasScale = ParentCanvas.transform.localScale;

				_position = RectTransform.GetAdjacentPositionInDirection(view, direction.Value);
				// For example, an adjacent position of (200, 0) on a canvas scaled 0.5 becomes
				// (100, 0).
				_position = new Vector2(_position.x * canvasScale.x, _position.y * canvasScale.y);
			}

			FollowBehaviour.TargetTransform = view;
			FollowBehaviour.Offset = _position + Offset;
			_viewShowHideHelper.DoShowView();
		}

		public void Hide()
		{
			if(!_isHiding)
			{
				_isHiding = true;
				_viewShowHideHelper.DoHideView();
			}
		}

		public void OnViewHideEnd(GameObject view)
		{
			_viewShowHideHelper.ViewDismiss();

			ParentViewManager.UnmanageView(view);
			GameObject.Destroy(view);
		}

		void OnTouchBegin(TouchInput.TouchEventData data)
		{
			_touchDownPosition = TouchInput.TouchPosition;

			if (_hideOnTouchOutside)
			{
				// Check if the new touch was outside the tooltip
				Vector2 localPoint;
				// Converts the screen touch into the tooltip's local space using the canvas
				// camera, so the rect test works in the tooltip's own coordinates.
				RectTransformUtility.ScreenPointToLocalPointInRectangle(RectTransform, TouchInput.TouchPosition, ParentCanvas.worldCamera, out localPoint);
				if (!RectTransform.rect.Contains(localPoint))
				{
					Hide();
				}
			}
		}

		void OnTouchMove(TouchInput.TouchEventData data)
		{
			if (_hideOnDrag && Vector3.Distance(_touchDownPosition, data.TouchPosition) > _dragThreshold)
			{
				Hide();
			}
		}

		void OnTouchEnd(TouchInput.TouchEventData data)
		{
			if (_hideOnTouchUp)
			{
				Hide();
			}
		}

		public void SubscribeToViewEvents(IViewEventSubscriber subscriber)
		{
			_viewShowHideHelper.Subscribe(subscriber);
		}

		public void UnsubscribeToViewEvents(IViewEventSubscriber subscriber)
		{
			_viewShowHideHelper.Unsubscribe(subscriber);
		}
	}
}
