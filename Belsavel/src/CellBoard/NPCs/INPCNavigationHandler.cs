using System;
using UnityEngine;

namespace Belsavel.CellBoard.NPCs
{
    /// <summary>
    /// Moves an NPC along a path; the callback runs when the end of the path is reached.
    /// </summary>
    public interface INPCNavigationHandler
    {
        void NavigateAlongPath(Vector3[] path, Action onNavigationCompleteCallback = null);
        void PauseNavigation();
        void ResumeNavigation();
    }
}
