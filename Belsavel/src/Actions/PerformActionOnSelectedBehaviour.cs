/*
 * Runs the assigned IGameAction when selected and undoes it when deselected; Action must be set
 * first, and the component counts as active only while it is enabled.
 */
using UnityEngine;

using Belsavel.InputHandling;

namespace Belsavel.Actions
{
    public class PerformActionOnSelectedBehaviour : MonoBehaviour, ISelectionSubscriber
    {
        public IGameAction Action { private get; set; }

		public void OnManagedSelection()
		{
			Action.Execute();
		}

		public void OnManagedDeselection()
		{
            Action.Undo();
		}
        
        public bool IsActive()
        {
            return enabled;
        }
    }
}
