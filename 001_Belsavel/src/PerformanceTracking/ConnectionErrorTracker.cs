using System.Net.Sockets;
using UnityEngine;
using Belsavel.Core.Singleton;
using Belsavel.Core.Framework;
using Belsavel.Core.GameContext;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.DataAccess;
using Belsavel.Core.EventManagement;
using Belsavel.Core.DelayableAction;
using Belsavel.Core.API;
using Belsavel.Core.NetworkTimeSync;
using Belsavel.Core.Framework.Logging;
using Belsavel.Core;
using Belsavel.PerformanceTracking.ChangeEvents;

namespace Belsavel.PerformanceTracking 
{
    /// <summary>
    /// Attached as a component by PerformanceTracker. It holds no behavior.
    /// </summary>
    public class ConnectionErrorTracker : MonoBehaviour 
    {

    }
}
