/*
 * Animator state behaviour that, on entering its state, collects waypoints of a chosen type and
 * sends the NPC to one of them. With off-grid navigation the NPC walks straight to a random
 * waypoint. Otherwise it tries the pool in order and walks to the first reachable one, sets the
 * no-path trigger when none is reachable, and on arrival can turn to match the waypoint's
 * rotation.
 */
using System;
using Belsavel.Core;
using UnityEngine;

namespace Belsavel.CellBoard.NPCs
{
	public class NavigateToWaypointStateMachineBehaviour : NPCStateMachineBehaviour 
	{
        public enum DestinationMode
        {
            Any,
            Closest
        }

        public bool rotateToFaceWaypoint = true;
        
        [DisableInspectorOnPlay]
        public NPCWaypointType destinationType;

        [DisableInspectorOnPlay]
        public DestinationMode destinationMode;

        public bool useOffgridNavigation;

        private Animator _animator;

		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            _animator = animator;

            var waypoints = GetWaypointPool();

            // Off-grid mode passes no no-path callback, so a refused waypoint shows up only
            // through the NPC's NPCFoundNoPathToWaypoint event.
            if(useOffgridNavigation)
            {
                var waypoint = waypoints.Random();

                NPC.NavigateToWaypointWithoutPathFinding(waypoint, 
                                                         delegate { HandleArrivedToDestination(waypoint); }, 
                                                         null);

                return;
            }

            Action<NPCWaypoint> onPathFound = delegate (NPCWaypoint waypoint) {};

            NPC.NavigateToFirstPathableWaypoint(waypoints, 
                                                onPathFound, 
                                                HandleNoPathFoundToDestination, 
                                                HandleArrivedToDestination);
        }

        /// <summary>
        /// The rotation goes onto the Animator's object, which is the NPC's object.
        /// </summary>
        protected virtual void HandleArrivedToDestination(NPCWaypoint destination)
        {
            if(rotateToFaceWaypoint)
                _animator.gameObject.transform.rotation = destination.transform.rotation;
        }

        protected virtual void HandleNoPathFoundToDestination()
        {
            _animator.SetTrigger(NPCNavigationListenerStateMachineBehaviour.kNoPathToDestinationParameter);
        }

        /// <summary>
        /// In Closest mode the pool is ordered by distance from the NPC, and candidates are tried
        /// in array order, so the nearest reachable waypoint is chosen. Unlisted modes fall through
        /// to Closest.
        /// </summary>
        protected NPCWaypoint[] GetWaypointPool()
        {
            switch(destinationMode)
            {
                case DestinationMode.Any:
                    return NPCWaypointManager.GetWaypointsOfType(destinationType);
                case DestinationMode.Closest:
                default:
                    return NPCWaypointManager.GetWaypointsOfTypeSortedByDistance(destinationType, NPC.transform.position);
            }
        }
	}
}
