/*
 * Animator state behaviour that holds the CellBuildingBehaviour assigned to it in
 * CellBuildingBehaviour.Awake.
 */
using UnityEngine;

namespace Belsavel.CellBoard
{
    public class CellBuildingStateMachineBehaviour : StateMachineBehaviour {

        public CellBuildingStateMachineBehaviour()
        {

        }

        public CellBuildingBehaviour BuildingBehaviour { get; set; }
    }
}
