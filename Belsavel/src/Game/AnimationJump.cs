/*
 * Makes its GameObject hop from its current position to a target over a set time. The position is
 * interpolated in a straight line, lifted by a parabola that peaks at mid-time and scaled with
 * that lift. The object can also spin one full turn. Update drives each frame, and once _endTime
 * passes it snaps position, scale and rotation to their final values and stops.
 */
using UnityEngine;
using Belsavel.Core;

namespace Belsavel.Game
{
	public class AnimationJump : MonoBehaviour 
	{
		private float						_animationDuration;
		private bool						_animating;
		private Vector3						_startPosition;
		private Vector3						_endPosition;
		private Vector3						_controlPoint;
		private float						_endTime;
		private float						_startTime;
		private float 						_jumpHeight;
		private int 						_rotationCount;
		
		void Update()
		{
			if ( !_animating )
			{
				return;
			}
			
			if ( Time.time < _endTime )
			{
				JumpTowardsDestination();
			}
			else
			{
				gameObject.transform.position = _endPosition;
				gameObject.transform.localScale = Vector3.one;
				gameObject.transform.localRotation = Quaternion.identity;
				
				// Flag that we're done animating
				_animating = false;
			}
		}

		private void JumpTowardsDestination()
		{
			// The normalized time u goes from 0 at the start to 1 at _endTime.
			float u = (Time.time - _startTime) / _animationDuration;
			float w = 1.0f - u;
			
			Vector3 Position = _startPosition * w + _endPosition * u;
			// The parabola 1 - (2u - 1)^2 is 0 at u = 0 and at u = 1 and peaks at 1 when u = 0.5.
			// With jumpHeight 2, the lift at u = 0.25 is 0.75 * 2 = 1.5.
			float fJumpTime = -1.0f*((2.0f * u - 1)*(2.0f* u - 1)) + 1.0f;
			float fJumpOffsetY =  fJumpTime * _jumpHeight;
			Position.y += fJumpOffsetY;
			
			// The scale grows with the lift, so a lift of 1.5 draws the object at 2.5 times its
			// size.
			Vector3 scale = Vector3.one * (fJumpOffsetY + 1.0f);
			gameObject.transform.localScale = scale;
			gameObject.transform.position = Position;
			if ( _rotationCount != 0  )
			{
				// Turns u full turns times _rotationCount, which is +1 or -1, so the object spins
				// exactly once over the hop.
				gameObject.transform.rotation = Quaternion.Euler(new Vector3( 0,0,(u) * 360.0f * _rotationCount ) );
			} 
		}

		public void StartAnimation( Vector3 endPosition, float animationDuration, bool rotate, float jumpHeight )
		{
			_animating = true;
			_startPosition = gameObject.transform.position;
			_endPosition = endPosition;
			_animationDuration = animationDuration;
			_endTime = Time.time + animationDuration;
			_startTime = Time.time;
			
			_jumpHeight = jumpHeight;
			
			if ( !rotate )
			{
				_rotationCount = 0;
			}
			else
			{
				_rotationCount = 1;
				// The integer form of Random.Range excludes its maximum, so this is an even chance
				// between the two spin directions.
				if( Random.Range( 0, 2 ) == 0 )
				{
					_rotationCount *= -1;
				}
			}
		}
	}
}
