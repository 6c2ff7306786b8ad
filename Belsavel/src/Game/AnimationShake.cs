/*
 * Bobs a target GameObject up and down around its recorded position for a given time.
 * StartAnimation records the target and its position. Update calls Shake each frame and puts the
 * target back at that position once the time is up.
 */
using UnityEngine;
using Belsavel.Core;

namespace Belsavel.Game
{
	public class AnimationShake : MonoBehaviour 
	{
		private float						_animationDuration;
		private float						_magnitude;
		private bool						_animating;
		private float						_endTime;
		private float						_startTime;
		private Vector3						_orgPosition;
		private GameObject					_targetGameObject;
		
		void Update()
		{
			if ( !_animating )
			{
				return;
			}
			
			if ( Time.time < _endTime )
			{
				Shake();
			}
			else
			{
				_targetGameObject.transform.position = _orgPosition;
				_animating = false;
			}
		}
		
		private void Shake()
		{
			// Despite its name, this falls from 1 at the start to 0 at the end.
			float elapsed = 1.0f - (Time.time - _startTime)/_animationDuration;
			float frequency = 2.0f;
			
			float damping = _magnitude * elapsed;
			// With magnitude 1, damping starts at 1, so the (1 - damping) factor gives an offset
			// of 0. Halfway through, damping is 0.5, which gives -(0.5)*cos(2π)*0.5 = -0.25.
			float yMove = -(1.0f - damping) * Mathf.Cos(damping * frequency * Mathf.PI * 2.0f) * damping;
			
			_targetGameObject.transform.position = new Vector3(  _orgPosition.x, (_orgPosition.y + yMove), _orgPosition.z);
		}

		public void StartAnimation( GameObject targetGameObject, float animationDuration, float magnitude )
		{
			_animating = true;
			_animationDuration = animationDuration;
			_startTime = Time.time;
			_endTime = _startTime + animationDuration;
			_magnitude = magnitude;
			_targetGameObject = targetGameObject;
			_orgPosition = _targetGameObject.transform.position;
		}
	}
}
