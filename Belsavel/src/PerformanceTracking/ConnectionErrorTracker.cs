/*
 * An empty MonoBehaviour that PerformanceTracker adds to its own GameObject next to the FPS and
 * load-time trackers.
 */
using System.Net.Sockets;
using UnityEngine;
using Belsavel.Core.GameContext;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.API;
using Belsavel.Core;
using Belsavel.PerformanceTracking.ChangeEvents;

namespace Belsavel.PerformanceTracking 
{
    public class ConnectionErrorTracker : MonoBehaviour 
    {

    }
}
