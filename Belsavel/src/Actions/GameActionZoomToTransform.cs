using UnityEngine;

namespace Belsavel.Actions
{
    /// <summary>
    /// Zooms the main camera onto a transform: the camera glides along its view direction to
    /// distance units in front of the transform's position plus offset. Undo returns the camera to
    /// where it was before the first zoom.
    /// </summary>
    public class GameActionZoomToTransform : IGameAction
    {
        private Transform _transform;
        private float _distance;
        private Vector3 _offset;

        private GameActionZoomToPosition _zoomToPosition;

        public GameActionZoomToTransform(Transform transform, float distance, Vector3 offset)
        {
            _transform = transform;
            _distance = distance;
            _offset = offset;
        }

        public void Execute()
        {
            if (_transform == null)
            {
                return;
            }

            Vector3 target = _transform.position + _offset;
            Vector3 destination = target - Camera.main.transform.forward * _distance;

            _zoomToPosition = new GameActionZoomToPosition(destination);
            _zoomToPosition.Execute();
        }

        public void Stop()
        {
            if (_zoomToPosition != null)
            {
                _zoomToPosition.Stop();
            }
        }

        public void Undo()
        {
            if (_zoomToPosition == null)
            {
                return;
            }

            _zoomToPosition.Undo();
            _zoomToPosition = null;
        }
    }
}
