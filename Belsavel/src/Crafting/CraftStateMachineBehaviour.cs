/*
 * Base for craft state behaviours. CraftCellBehaviour is assigned by the owning cell after it
 * copies the controller, and Cell and CellCenter are derived from it on every read.
 */
using UnityEngine;
using Belsavel.CellBoard;

namespace Belsavel.Crafting
{
	public abstract class CraftStateMachineBehaviour : StateMachineBehaviour 
	{
		public CraftCellBehaviour CraftCellBehaviour { get; set; }
		public Cell Cell { get { return CraftCellBehaviour.GetComponent<Cell>(); } }
		public Transform CellCenter { get { return Cell.pivot; } }
	}
}
