using System;
using UnityEngine;

namespace Belsavel.Core
{
    /// <summary>
    /// Watches the screen and raises DeviceOrientationChanged once each time the game switches
    /// between portrait and landscape (as DeviceUtils tells them apart).
    /// </summary>
    public class DeviceOrientationEventManager : Singleton<DeviceOrientationEventManager>
    {
        public event Action DeviceOrientationChanged = delegate { };

        private bool _isPortrait;

        void Awake()
        {
            _isPortrait = DeviceUtils.IsGamePortraitOrientation();
        }

        void Update()
        {
            bool isPortrait = DeviceUtils.IsGamePortraitOrientation();
            if (isPortrait != _isPortrait)
            {
                _isPortrait = isPortrait;
                DeviceOrientationChanged();
            }
        }
    }
}
