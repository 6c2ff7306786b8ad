using UnityEngine;

namespace Belsavel.Core
{
    /// <summary>
    /// Crash-report breadcrumbs. This build has no crash reporter, so they go to the log.
    /// </summary>
    public class BugsnagExtensions : Singleton<BugsnagExtensions>
    {
        public void LeaveCriticalEvent(string message)
        {
            Debug.LogWarning("Critical event: " + message);
        }
    }
}
