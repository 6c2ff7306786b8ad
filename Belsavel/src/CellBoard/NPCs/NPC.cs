/*
 * Base component for a non-player character that walks between waypoints and drives its own
 * Animator state machine. Awake wires up a navigation handler, a waypoint tracker and a
 * pathfinding agent, then hands itself to every NPCStateMachineBehaviour on the Animator so those
 * states can call back into it. A navigation request goes to the pathfinding agent, and a found
 * path goes to the navigation handler. The tracker tells waypoints who is heading to, arriving at
 * or leaving them, and it raises the instance events the state machine listens to. Static pause
 * and camera-zoom events destroy the NPC or hide and show its renderers.
 */
using System;
using Belsavel.Actions;
using Belsavel.Core;
using UnityEngine;

namespace Belsavel.CellBoard.NPCs
{
	[RequireComponent(typeof(Animator))]
	public abstract class NPC : MonoBehaviour 
	{
	    public delegate void NPCCallback(NPC sender);
	    /// <summary>
	    /// Raised from Awake and OnDestroy for every NPC; because these are static, one
	    /// subscription sees all NPCs. The empty default delegates let the code invoke these events
	    /// without a null check.
	    /// </summary>
	    public static event NPCCallback GameObjectAwokenEvent = delegate {};
	    public static event NPCCallback GameObjectDestroyedEvent = delegate {};

	    protected Animator _animator;
	    protected INPCNavigationHandler _navigationHandler;
	    protected WaypointTracker _waypointTracker;
		protected PathfindingAgent _pathfindingAgent;

	    public delegate void NPCNavigationCallback(NPC sender, NPCWaypoint waypoint);
	    /// <summary>
	    /// Raised by the waypoint tracker and by failed path requests;
	    /// NPCNavigationListenerStateMachineBehaviour turns them into Animator triggers.
	    /// </summary>
	    public event NPCNavigationCallback NPCHeadingToWaypoint = delegate {};
	    public event NPCNavigationCallback NPCFoundNoPathToWaypoint = delegate {};
	    public event NPCNavigationCallback NPCArrivedToWaypoint = delegate {};

        /// <summary>
        /// Tracks the waypoint the NPC stands on and the waypoint it is walking to, and keeps the
        /// waypoints' own bookkeeping in step. A waypoint told that an NPC is heading to it or has
        /// arrived is told again when the NPC stops heading there or leaves, through
        /// AdvanceToWaypoint or Clear.
        /// </summary>
        protected class WaypointTracker
        {
            [SerializeField]
            private NPCWaypoint _currentWaypoint;

            [SerializeField]
            private NPCWaypoint _nextWaypoint;

            private NPC _npc;

            public WaypointTracker(NPC npc)
            {
                _npc = npc;
            }

            public NPCWaypoint CurrentWaypoint
            {
                get { return _currentWaypoint; }
            }

            /// <summary>
            /// Releases the pending target and the current spot before claiming the new one, so a
            /// second trip started mid-walk first calls OnNPCStoppedHeadingToMe on the old target.
            /// The current waypoint stays null until arrival, and waypoint must not be null.
            /// </summary>
            public void AdvanceToWaypoint(NPCWaypoint waypoint)
            {
                if(_nextWaypoint != null)
                    _nextWaypoint.OnNPCStoppedHeadingToMe(_npc);

                if(_currentWaypoint != null)
                    _currentWaypoint.OnNPCLeftMe(_npc);

                _currentWaypoint = null;
                _nextWaypoint = waypoint;

                waypoint.OnNPCHeadingToMe(_npc);

                _npc.NPCHeadingToWaypoint(_npc, waypoint);
            }

            /// <summary>
            /// Arrival turns the pending target into the current one; the NPCArrivedToWaypoint
            /// event fires after the waypoint itself is told.
            /// </summary>
            public void ArrivedToWaypoint(NPCWaypoint waypoint)
            {
                _currentWaypoint = waypoint;
                _nextWaypoint = null;

                waypoint.OnNPCArrivedToMe(_npc);

                _npc.NPCArrivedToWaypoint(_npc, waypoint);
            }

            /// <summary>
            /// Releases both waypoints and resets the fields, so a second Clear sends no further
            /// notices.
            /// </summary>
            public void Clear()
            {
                if(_nextWaypoint != null)
                    _nextWaypoint.OnNPCStoppedHeadingToMe(_npc);

                if(_currentWaypoint != null)
                    _currentWaypoint.OnNPCLeftMe(_npc);

                _nextWaypoint = null;
                _currentWaypoint = null;
            }
        }

        /// <summary>
        /// Null-safe because the tracker is only built in Awake.
        /// </summary>
        public NPCWaypoint CurrentWaypoint
        {
            get
            {
                if(_waypointTracker == null)
                    return null;

                return _waypointTracker.CurrentWaypoint;
            }
        }

        /// <summary>
        /// Uses an INPCNavigationHandler already on the same object if there is one; otherwise it
        /// adds a TopDownNavigationHandler.
        /// </summary>
        private void Awake()
        {
            _navigationHandler = gameObject.GetComponent<INPCNavigationHandler>();

            if(_navigationHandler == null)
                _navigationHandler = gameObject.AddComponent<TopDownNavigationHandler>();

            _waypointTracker = new WaypointTracker(this);
            _pathfindingAgent = gameObject.GetOrAddComponent<PathfindingAgent>();

            // Behaviours get their NPC reference here, before GameObjectAwokenEvent, so listeners
            // of that event see an NPC whose states are already wired.
            SetupStateMachine();

            GameObjectAwokenEvent(this);

            // Every NPC destroys itself when navigation pauses, and it hides or shows its
            // renderers around the camera zoom. These are unsubscribed in OnDestroy so the static
            // events stop calling destroyed NPCs.
            NPCEventManager.NPCNavigationPaused += HandleNPCNavigationPaused;
            GameActionZoomToPosition.CameraZoomedToPositionFinished += HandleNPCFadeOut;
            GameActionZoomToPosition.CameraUndoZoomedToPositionStarted += HandleNPCFadeIn;
        }

        protected virtual void OnDestroy()
        {
            CleanupStateMachine();

            GameObjectDestroyedEvent(this);

            NPCEventManager.NPCNavigationPaused -= HandleNPCNavigationPaused;
            GameActionZoomToPosition.CameraZoomedToPositionFinished -= HandleNPCFadeOut;
            GameActionZoomToPosition.CameraUndoZoomedToPositionStarted -= HandleNPCFadeIn;

            // Tells any held waypoints that this NPC is gone; when HandleNPCNavigationPaused has
            // already cleared the tracker, this sends nothing.
            _waypointTracker.Clear();
        }

        /// <summary>
        /// Only states whose behaviour derives from NPCStateMachineBehaviour receive the NPC
        /// reference.
        /// </summary>
        protected virtual void SetupStateMachine()
        {
            _animator = gameObject.GetOrAddComponent<Animator>();

            var behaviours = _animator.GetBehaviours<NPCStateMachineBehaviour>();

            foreach(var behaviour in behaviours)
                behaviour.NPC = this;
        }

	    private void CleanupStateMachine()
	    {
	        gameObject.RemoveComponent<Animator>();
	    }

		/// <summary>
		/// Asks the pathfinding agent for a path, and only once a path is found does the tracker
		/// switch targets and the handler start walking. Missing callbacks become no-ops. On
		/// success the order is: NPCHeadingToWaypoint, the walk, then on arrival
		/// NPCArrivedToWaypoint followed by navigationCompleteCallback. On failure the caller's
		/// callback runs before NPCFoundNoPathToWaypoint.
		/// </summary>
		public void NavigateToWaypoint(NPCWaypoint waypoint, Action navigationCompleteCallback = null, Action pathNotFoundCallback = null)
        {
            navigationCompleteCallback    = navigationCompleteCallback    ?? delegate {};
            pathNotFoundCallback          = pathNotFoundCallback          ?? delegate {};

            // A null waypoint is reported only through the callback; no event is raised and the
            // tracker is left as it was.
            if(waypoint == null) 
            {
                pathNotFoundCallback();

                return;
            }

            Action<Vector3[]> onPathFound = delegate (Vector3[] path)
            {
                _waypointTracker.AdvanceToWaypoint(waypoint);

                _navigationHandler.NavigateAlongPath(path, () => 
                {
                    _waypointTracker.ArrivedToWaypoint(waypoint);

                    navigationCompleteCallback();
                });
            };

            Action onPathNotFound = delegate 
            {
                pathNotFoundCallback();

                NPCFoundNoPathToWaypoint(this, waypoint);
            };

            _pathfindingAgent.RequestPathToPosition(waypoint.transform.position, onPathFound, onPathNotFound);
        }

		/// <summary>
		/// Walks a straight two-point line from the current position to the waypoint, without the
		/// pathfinding agent. A waypoint whose IsInsideCell is true is refused as if no path
		/// existed, and NPCFoundNoPathToWaypoint is raised.
		/// </summary>
		public void NavigateToWaypointWithoutPathFinding(NPCWaypoint waypoint, Action navigationCompleteCallback = null, Action pathNotFoundCallback = null)
        {
            navigationCompleteCallback    = navigationCompleteCallback ?? delegate {};
            pathNotFoundCallback          = pathNotFoundCallback       ?? delegate {};

            if(waypoint == null)
            {
                pathNotFoundCallback();

                return;
            }

            if(waypoint.IsInsideCell())
            {
                pathNotFoundCallback();
                NPCFoundNoPathToWaypoint(this, waypoint);
                return;
            }

            // NavigateAlongPath snaps the object to the first node, which here is its own
            // position, so the NPC does not jump.
            Vector3[] path = new Vector3[] { transform.position, waypoint.transform.position };

            _waypointTracker.AdvanceToWaypoint(waypoint);

            _navigationHandler.NavigateAlongPath(path, () =>
            {
                _waypointTracker.ArrivedToWaypoint(waypoint);

                navigationCompleteCallback();
            });
        }

        public void PauseAdvancingToWaypoint()
		{
            if (_navigationHandler == null)
            {
                return;
            }

            _navigationHandler.PauseNavigation();
		}

		public void ResumeAdvancingToWaypoint()
		{
            if (_navigationHandler == null)
            {
                return;
            }

            _navigationHandler.ResumeNavigation();

		}

		public bool IsRequestingPath()
		{
			return _pathfindingAgent.IsRequestingPath();
		}

		/// <summary>
		/// Tries candidates in array order and walks to the first one the agent finds a path to.
		/// Example: for [A, B, C], if A fails and B succeeds, pathFoundCallback(B) runs, then
		/// NavigateToWaypoint(B), and on arrival arrivedToDestinationCallback(B); C is never tried.
		/// If every candidate fails, or the array is empty, pathNotFoundCallback runs once.
		/// </summary>
		public void NavigateToFirstPathableWaypoint(NPCWaypoint[] waypointCandidates, Action<NPCWaypoint> pathFoundCallback = null, Action pathNotFoundCallback = null, Action<NPCWaypoint> arrivedToDestinationCallback = null)
        {
            pathFoundCallback               = pathFoundCallback              ?? delegate {};
            arrivedToDestinationCallback    = arrivedToDestinationCallback   ?? delegate {};
            pathNotFoundCallback            = pathNotFoundCallback           ?? delegate {};

            int index = 0;

            NavigateToFirstPathableWaypointRecursive(waypointCandidates, index, pathFoundCallback, pathNotFoundCallback, arrivedToDestinationCallback);
        }

        private void NavigateToFirstPathableWaypointRecursive(NPCWaypoint[] waypointCandidates, int index, 
                                                              Action<NPCWaypoint> pathFoundCallback = null, Action pathNotFoundCallback = null, Action<NPCWaypoint> 
                                                              arrivedToDestinationCallback = null)
        {
            if(index >= waypointCandidates.Length) 
            {
                pathNotFoundCallback();

                return;
            }

            NPCWaypoint waypoint = waypointCandidates[index];

            // Captures this candidate so the arrival callback receives the waypoint actually
            // reached.
            Action arrivedToDestinationWrapper = () => arrivedToDestinationCallback(waypoint);

            _pathfindingAgent.RequestPathToPosition(waypoint.transform.position, 

                                                    delegate (Vector3[] path) 
                                                    {
                                                        pathFoundCallback(waypoint);
                                                        // NavigateToWaypoint issues its own path request for
                                                        // the same waypoint; if that request fails,
                                                        // pathNotFoundCallback runs there rather than moving
                                                        // on to the next candidate.
                                                        NavigateToWaypoint(waypoint, arrivedToDestinationWrapper, pathNotFoundCallback); 
                                                    }, 

                                                     delegate 
                                                     { 
                                                        // Each failure moves one index forward from inside
                                                        // the agent's callback, so candidates are requested
                                                        // one at a time.
                                                        NavigateToFirstPathableWaypointRecursive(waypointCandidates, index + 1, pathFoundCallback, pathNotFoundCallback, arrivedToDestinationCallback);  
                                                     });
        }

        /// <summary>
        /// Pausing navigation removes the NPC: waypoint claims are released first, then the game
        /// object is destroyed, which later runs OnDestroy.
        /// </summary>
        protected virtual void HandleNPCNavigationPaused()
        {
            _waypointTracker.Clear();

            if(gameObject != null)
                Destroy(gameObject);
        }

        /// <summary>
        /// Runs when a camera zoom to a position finishes and hides the NPC by disabling the
        /// Renderers on it and its children; HandleNPCFadeIn re-enables them when the zoom is
        /// undone. Movement and the state machine keep running.
        /// </summary>
        public void HandleNPCFadeOut()
        {
            var renderers = GetComponentsInChildren<Renderer>();

            foreach (var aRenderer in renderers)
            {
                aRenderer.enabled = false;
            }
        }

        public void HandleNPCFadeIn()
        {
            var renderers = GetComponentsInChildren<Renderer>();

            foreach (var aRenderer in renderers)
            {
                aRenderer.enabled = true;
            }
        }
	}
}
