/*
 * Turns an NPC's navigation events into Animator triggers, but only while the Animator is in the
 * state that carries this behaviour. This lets state transitions react to heading out, arriving or
 * finding no path. It subscribes when the state is entered and unsubscribes when it is exited.
 */
using UnityEngine;

namespace Belsavel.CellBoard.NPCs
{
	public class NPCNavigationListenerStateMachineBehaviour : NPCStateMachineBehaviour 
	{
	    /// <summary>
	    /// These are trigger names, so the Animator controller must define parameters with exactly
	    /// these names.
	    /// </summary>
	    public const string kArrivedToDestinationParameter = "ArrivedToDestination";
        public const string kHeadingToDestinationParameter = "HeadingToDestination";
        public const string kNoPathToDestinationParameter = "NoPathToDestination";

	    private Animator _animator;

		/// <summary>
		/// Relies on NPC having been assigned by NPC.SetupStateMachine before the state is entered.
		/// </summary>
		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
            _animator = animator;

		    NPC.NPCArrivedToWaypoint    += HandleNPCArrivedToWaypoint;
		    NPC.NPCHeadingToWaypoint    += HandleNPCHeadingToWaypoint;
		    NPC.NPCFoundNoPathToWaypoint += HandleNPCFoundNoPathToWaypoint;
		}

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            NPC.NPCArrivedToWaypoint    -= HandleNPCArrivedToWaypoint;
            NPC.NPCHeadingToWaypoint    -= HandleNPCHeadingToWaypoint;
            NPC.NPCFoundNoPathToWaypoint -= HandleNPCFoundNoPathToWaypoint;
        }

        protected void HandleNPCHeadingToWaypoint(NPC sender, NPCWaypoint waypoint)
        {
            _animator.SetTrigger(kHeadingToDestinationParameter);
        }

        protected void HandleNPCFoundNoPathToWaypoint(NPC sender, NPCWaypoint waypoint)
        {
            _animator.SetTrigger(kNoPathToDestinationParameter);
        }

        protected void HandleNPCArrivedToWaypoint(NPC sender, NPCWaypoint waypoint)
        {
            _animator.SetTrigger(kArrivedToDestinationParameter);
        }
	}
}
