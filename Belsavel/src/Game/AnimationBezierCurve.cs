/*
 * Moves its GameObject along a quadratic Bezier curve to a target over a given duration.
 * StartAnimation arms the move and Update drives it each frame. On the first animated frame the
 * start point is taken from the current position, and the control point is pushed at random off
 * the midpoint, so each move arcs differently.
 */
using UnityEngine;
using Belsavel.Core;

namespace Belsavel.Game
{
	public class AnimationBezierCurve : MonoBehaviour 
	{
		private float						_animationDuration;
		private bool						_animating;
		private Vector3						_startPosition;
		private Vector3						_endPosition;
		private Vector3						_controlPoint;
		private float						_endTime;
		private float 						_bezierParameter;
		/// <summary>
		/// The largest random offset, in world units, added to the control point on x and y.
		/// </summary>
		private float 						_arcOffsetRange							= 3f;
		
		void Update()
		{
			if ( !_animating )
			{
				return;
			}
			
			CurveTowardsDestination();
		}
		
		
		private void CurveTowardsDestination()
		{
			// A parameter of exactly zero marks the first frame after StartAnimation, so the start
			// and control points are fixed only once per animation.
			if ( 0.0f == _bezierParameter )
			{
				_startPosition = gameObject.transform.position;
				_controlPoint = Vector3.Lerp( _startPosition, _endPosition, 0.5f );
				_controlPoint += new Vector3( Random.Range( -_arcOffsetRange, _arcOffsetRange ), Random.Range( -_arcOffsetRange, _arcOffsetRange ), 0f );
			}
			
			// Runs from 0 at the start to 1 at _endTime. For example, with a duration of 2 and 0.5
			// s left, the result is 1 - 0.5/2 = 0.75. The value is not clamped, so it can pass 1
			// before the distance check below ends the move.
			_bezierParameter = 1f - ( _endTime - Time.time ) / _animationDuration;
			gameObject.transform.position = Bezier.GetPoint( _startPosition, _controlPoint, _endPosition, _bezierParameter );

			// If we're within a small rounding distance of the target destination
			if ( Vector3.Distance( gameObject.transform.position, _endPosition) < 0.001f )
			{
				// Whether calculation went that far or past it, set it to final position
				gameObject.transform.position = _endPosition;
				
				// Flag that we're done animating
				_animating = false;
			}
		}

		public void StartAnimation( Vector3 endPosition , float animationDuration )
		{
			_animating = true;
			_bezierParameter = 0f;
			_endPosition = endPosition;
			_animationDuration = animationDuration;
			_endTime = Time.time + animationDuration;
		}
	}
}
