/*
 * Points at a transform by attaching or reusing a BouncingArrowBehaviour on its GameObject and
 * copying the stored dismiss, duration, direction and offset settings onto it. Execute clears the
 * current selection first. Undo destroys the arrow component this action attached and forgets it,
 * and Stop does nothing.
 */
using UnityEngine;

using Belsavel.Core;
using Belsavel.InputHandling;
using Belsavel.CellBoard;

namespace Belsavel.Actions
{    
    public class GameActionHighlightTransform : IGameAction
    {
        private Transform _transform;
        private float _bounceDuration;
        private bool _dismissOnAnyTouch;
        private Direction _direction;
        private Vector3 _offset;

        private BouncingArrowBehaviour _bouncingArrowBehaviour;

        public GameActionHighlightTransform(Transform transform, bool dissmissOnAnyTouch = true, float duration = 0.0f, Direction direction = Direction.Down, Vector3 offset = default(Vector3))
        {
            _transform = transform;
            _bounceDuration = duration;
            _dismissOnAnyTouch = dissmissOnAnyTouch;
            _direction = direction;
            _offset = offset;
        }

        public void Execute()
        {
            if (_transform == null)
            {
                return;
            }
            
            Singleton<SelectionManager>.Instance.Deselect();
            // The component is reused when already present, so a second Execute on the same object
            // reconfigures the existing arrow instead of stacking another.
            _bouncingArrowBehaviour = _transform.gameObject.GetOrAddComponent<BouncingArrowBehaviour>();

            _bouncingArrowBehaviour.AutomaticDismissDuration = _bounceDuration;
            _bouncingArrowBehaviour.DismissOnAnyTouch = _dismissOnAnyTouch;
            _bouncingArrowBehaviour.Direction = _direction;
            _bouncingArrowBehaviour.Offset = _offset;
        }

        public void Stop()
        {}

        public void Undo()
        {
            // The guard lets Undo run before Execute, or twice, without touching a destroyed
            // component.
            if (_bouncingArrowBehaviour != null)
            {
                GameObject.Destroy(_bouncingArrowBehaviour);
                _bouncingArrowBehaviour = null;
            }
        }
    }
}
