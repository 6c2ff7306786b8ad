/*
 * Base for Animator state behaviours that need the owning NPC, which NPC.SetupStateMachine
 * assigns.
 */
using UnityEngine;

namespace Belsavel.CellBoard.NPCs
{
	public abstract class NPCStateMachineBehaviour : StateMachineBehaviour 
	{
        public NPC NPC { get; set; }
	}
}
