/*
 * Base for game modes: subclasses override the four empty hooks for entering and leaving. IsActive
 * asks the manager whether its current mode type is exactly the given type.
 */
using System;
using UnityEngine;

namespace Belsavel.GameModes
{
    public abstract class GameMode
    {
        protected GameMode()
        {
        }

        public static bool IsActive<T>()
        {
            return IsActive(typeof(T));
        }

        public static bool IsActive(Type gameModeType)
        {
            // Type equality is exact, so an active subclass does not count as its base type being
            // active.
            return Singleton<GameModeManager>.Instance.CurrentGameModeType == gameModeType;
        }

        public virtual void WillEnterGameMode() {}

        public virtual void DidEnterGameMode() {}

        public virtual void WillLeaveGameMode() {}

        public virtual void DidLeaveGameMode() {}
    }
}
