/*
 * Moves its object along a list of points, spending a fixed time on each segment, driven from
 * Update. NavigateAlongPath stores the path and snaps the object to its first point. Each frame
 * the object lerps from the current node toward the next one, the index advances once the segment
 * time is used up, and the completion callback runs when the last node becomes current. Pausing
 * freezes the walk.
 */
using System;
using Belsavel.Core;
using UnityEngine;

namespace Belsavel.CellBoard.NPCs
{
    /// <summary>
    /// NPC Navigation Handler 
    /// </summary>
	public class TopDownNavigationHandler : MonoBehaviour, INPCNavigationHandler 
	{
		private Vector3[] _path;
        private Action _callback;
		private int _currentIndex;
        private float _currentLerpTime;

        [SerializeField]
		private float _lerpTime = 1f;
        
        /// <summary>
        /// Seconds per segment whatever its length, so longer segments are walked faster; setting 0
        /// stores 1 instead.
        /// </summary>
        public float LerpTime
		{
            get
			{ 
                return _lerpTime;
            }

            set
			{
                // Set default value if 0.
                if(value.Equals(0f)) 
                    value = 1f;

                _lerpTime = value;
            }
        }

        public bool isPaused;

        private Vector3 FirstNode
        {
            get { return _path == null || _path.Length == 0 ? transform.position : _path.GetFirst(); }
        }

        private Vector3 LastNode
        {
            get { return _path == null || _path.Length == 0 ? transform.position : _path.GetLast(); }
        }

		// 	S - - - - - - - - - - EDESTINATION
		//	|
		//	v - - - - C             N
		//              ^           ^
		//              next node   last node
		private Vector3 NextNode
		{
            get 
			{ 
                if(_path == null || _currentIndex >= _path.Length - 1 || _currentIndex < 0) 
                    return transform.position;
                
                return _path[_currentIndex + 1];
			}
		}

		private Vector3 CurrentNode
		{
            get 
			{
				if(_path == null || _currentIndex >= _path.Length || _currentIndex < 0) 
                    return transform.position;

                return _path[_currentIndex];
			}
		}

        /// <summary>
        /// Reaching a node and reaching the end each take a frame of their own. Example with path
        /// [A, B] and LerpTime 1: after about one second of moves the object is at B, the next
        /// frame raises the index to 1, and the frame after that fires the callback.
        /// </summary>
        private void Update()
        {
			if(!IsNavigating())
                return;

			if(HasReachedDestination())
            {
                OnDestinationReached();

				return;
			}

			if(HasReachedNextNode())
            {
				UpdateCurrentNode();

				return;
			}
            
            if(!isPaused)
                MoveToNextNode();
        }
        
		private void UpdateCurrentNode()
		{
			_currentLerpTime = 0f;
			_currentIndex++;
		}

		private bool HasReachedNextNode()
		{
			return _currentLerpTime >= LerpTime;
		}

		private void MoveToNextNode()
		{
			_currentLerpTime += Time.deltaTime;
			_currentLerpTime = Mathf.Min(_currentLerpTime, LerpTime);

			float lerpOffset = _currentLerpTime / LerpTime;
			transform.position = Vector3.Lerp(CurrentNode, NextNode, lerpOffset);

            // DEPENDS ON A TOP DOWN CAMERA! (for now)
            Vector3 viewDirection = NextNode - CurrentNode;

            if(!viewDirection.Equals(Vector3.zero))
                transform.rotation = Quaternion.LookRotation(viewDirection);

		    // After every step the height is set to zero, whatever the path's y values are.
		    transform.position = new Vector3(transform.position.x, 0, transform.position.z);
		}

		private void OnDestinationReached()
		{
            // Reset runs before the callback, so a new NavigateAlongPath started inside it is
            // kept.
            Action callback = _callback;
            Reset();

            if(callback != null)
                callback();
		}
        
		private void Reset()
		{
			_path            = null;
            _callback        = null;
            _currentIndex    = 0;
            _currentLerpTime = 0f;
		}
        
		/// <summary>
		/// Replaces any walk in progress without calling its callback. An empty or one-point path
		/// completes on the next unpaused frame; a null path never navigates, so its callback never
		/// runs.
		/// </summary>
		public void NavigateAlongPath(Vector3[] path, Action onNavigationCompleteCallback = null)
		{
            Reset();

            _path     = path;
            _callback = onNavigationCompleteCallback;

            transform.position = FirstNode;
		}

        public bool IsNavigating()
        {
            return _path != null && !isPaused;
        }

        public bool HasReachedDestination()
		{
            return !IsNavigating() || _currentIndex >= _path.Length - 1;
        }

        /// <summary>
        /// While paused, IsNavigating is false, so Update does nothing and the segment timer keeps
        /// its value.
        /// </summary>
        public void PauseNavigation()
        {
            isPaused = true;
        }

        public void ResumeNavigation()
        {
            isPaused = false;
        }
	}
}
