/*
 * Present asks the main view manager for a pooled or new BouncingArrowView. In the callback it
 * attaches a follower for the target and offset, rotates the view by Angle, subscribes to the
 * view's dismissal and shows it. Dismiss sets a flag and hides the view if one is held; the flag
 * also makes a view that arrives later hide right after it is shown. When the view reports
 * dismissal, the controller unsubscribes, strips the follower and drops its view reference.
 */
using Belsavel.Core;
using Belsavel.UI;
using UnityEngine;

namespace Belsavel.CellBoard
{
    /// <summary>
    /// A bouncing arrow view that follows a scene object, at an offset, pointing in a direction
    /// (the prefab points down). Dismiss before the view exists keeps it from showing.
    /// </summary>
    public class BouncingArrowViewController : IViewEventSubscriber, IViewDismissSubscriber
    {
        private readonly Transform _target;
        private readonly Direction _direction;
        private readonly Vector3 _offset;

        private ReusableView _view;
        private bool _dismissed;

        public BouncingArrowViewController(Transform target, Direction direction, Vector3 offset)
        {
            _target = target;
            _direction = direction;
            _offset = offset;
        }

        public static void Present(BouncingArrowViewController controller)
        {
            controller.ShowView();
        }

        private void ShowView()
        {
            ViewManagerRegistry.MainViewManager.ReuseOrCreate<ReusableView>("BouncingArrowView", (ReusableView view) => {
                _view = view;
                FollowTransformUIObject follower = view.gameObject.GetOrAddComponent<FollowTransformUIObject>();
                follower.TargetTransform = _target;
                follower.Offset = _offset;
                // Angle turns the direction into a z rotation; any direction other than Up, Left
                // or Right keeps 0, the prefab's own downward pointing.
                view.transform.localRotation = Quaternion.Euler(0, 0, Angle(_direction));
                view.SubscribeToViewEvents(this);
                view.Show();
                // Covers a Dismiss that came before the view manager handed over the view.
                if (_dismissed)
                {
                    view.Hide();
                }
            });
        }

        public void Dismiss()
        {
            _dismissed = true;
            if (_view != null)
            {
                _view.Hide();
            }
        }

        public void OnViewDismiss(GameObject view)
        {
            _view.UnsubscribeToViewEvents(this);
            // The pooled view may next follow another target.
            view.RemoveComponent<FollowTransformUIObject>();
            // With _view null, a later Dismiss only sets the flag.
            _view = null;
        }

        private static float Angle(Direction direction)
        {
            switch (direction)
            {
                case Direction.Up:
                    return 180;
                case Direction.Left:
                    return -90;
                case Direction.Right:
                    return 90;
                default:
                    return 0;
            }
        }
    }
}
