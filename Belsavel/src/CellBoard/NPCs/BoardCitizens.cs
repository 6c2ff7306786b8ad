using System.Collections.Generic;
using UnityEngine;

namespace Belsavel.CellBoard.NPCs
{
    /// <summary>
    /// Puts the board's citizens on the board: one Citizen for each CitizenMessage, given the
    /// animator controller named by citizenStateMachineName, so its states walk it between the
    /// board's waypoints.
    /// </summary>
    public class BoardCitizens : BoardFeature
    {
        public string citizenStateMachineName = "CitizenStateMachine";

        private Dictionary<int, Citizen> _citizens = new Dictionary<int, Citizen>();

        public SharedBoard Model {
            get {
                return Singleton<SharedBoard>.Instance;
            }
        }

        /// <summary>
        /// Adds the citizens not yet on the board; those already walking keep walking.
        /// </summary>
        protected override void ReloadData()
        {
            if(Model.Data == null || Model.Data.citizens == null)
                return;

            foreach(CitizenMessage citizen in Model.Data.citizens)
            {
                if(_citizens.ContainsKey(citizen.id))
                    continue;

                GameObject go = new GameObject(citizen.name);
                go.transform.SetParent(transform, false);

                // The controller goes on before the NPC wakes, so its behaviours are handed the NPC.
                go.AddComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>(citizenStateMachineName);

                _citizens.Add(citizen.id, go.AddComponent<Citizen>());
            }
        }
    }
}
