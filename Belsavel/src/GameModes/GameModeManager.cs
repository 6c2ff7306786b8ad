/*
 * Keeps one cached instance per game-mode type and switches between them, calling each mode's own
 * hooks and then the matching static event in a fixed order. Awake enables the type picked in the
 * inspector. EnableGameMode gets the instance through LoadGameMode, which creates it on first use
 * with CreateGameModeInstance. DisableGameMode falls back to the previous mode, or to the initial
 * one. A NullGameMode instance stands for "no mode", so the leave and enter hooks can always be
 * called without null checks.
 */
using System;
using System.Collections.Generic;
using Belsavel.Core;
using TypeReferences;

namespace Belsavel.GameModes
{
    public class GameModeManager : Singleton<GameModeManager>
    {
        [ClassExtends(typeof(GameMode))]
        public ClassTypeReference initialGameMode;

        /// <summary>
        /// Created on first load. It maps each requested type to its single instance, so
        /// re-entering a mode reuses the same object and its state.
        /// </summary>
        private Dictionary<Type, GameMode> _loadedGameModes;

        private GameMode _previousGameMode = new NullGameMode();

        private GameMode _currentGameMode = new NullGameMode();

        /// <summary>
        /// Raised before the current game mode is left
        /// </summary>
        public static event Action<Type> WillLeaveGameMode = delegate { };

        /// <summary>
        /// Raised after the previous game mode was left
        /// </summary>
        public static event Action<Type> DidLeaveGameMode = delegate { };

        /// <summary>
        /// Raised before the new game mode is entered
        /// </summary>
        public static event Action<Type> WillEnterGameMode = delegate { };

        /// <summary>
        /// Raised after the new game mode was entered
        /// </summary>
        public static event Action<Type> DidEnterGameMode = delegate { };

        public Type CurrentGameModeType
        {
            get { return _currentGameMode.GetType(); }
        }

        /// <summary>
        /// Leaves the current mode as NullGameMode when no initial type is set.
        /// </summary>
        private void Awake()
        {
            if (initialGameMode == null)
                return;

            EnableGameMode(initialGameMode.Type);
        }

        public void EnableGameMode<T>() where T : GameMode
        {
            EnableGameMode(typeof(T));
        }

        public void EnableGameMode(Type gameModeType)
        {
            var gameMode = LoadGameMode(gameModeType);
            // The check compares references. Because LoadGameMode caches one instance per type,
            // enabling the mode that is already active does nothing and raises no events.
            if (_currentGameMode == gameMode)
                return;

            // Order: old WillLeave, new WillEnter, swap, old DidLeave, new DidEnter. "Will"
            // handlers still see CurrentGameModeType as the old mode.
            _currentGameMode.WillLeaveGameMode();
            WillLeaveGameMode.Invoke(_currentGameMode.GetType());

            gameMode.WillEnterGameMode();
            WillEnterGameMode.Invoke(gameMode.GetType());

            _previousGameMode = _currentGameMode;
            _currentGameMode = gameMode;

            _previousGameMode.DidLeaveGameMode();
            DidLeaveGameMode.Invoke(_previousGameMode.GetType());

            _currentGameMode.DidEnterGameMode();
            DidEnterGameMode.Invoke(_currentGameMode.GetType());
        }

        public void DisableCurrentGameMode()
        {
            DisableGameMode(CurrentGameModeType);
        }

        public void DisableGameMode<T>() where T : GameMode
        {
            DisableGameMode(typeof(T));
        }

        public void DisableGameMode(Type gameModeType)
        {
            // Only the active mode can be disabled. A request naming any other type is ignored.
            if (CurrentGameModeType != gameModeType)
                return;

            // fall back to the previous mode, or the initial one if there was none
            var nextGameModeType = _previousGameMode.GetType();
            // With modes A then B enabled, disabling B returns to A, and disabling A goes back to
            // B. Before any second switch the previous mode is still the starting NullGameMode, so
            // the initial type is used. If that is the current mode, EnableGameMode finds the same
            // instance and nothing changes.
            if (nextGameModeType == typeof(NullGameMode))
                nextGameModeType = initialGameMode.Type;

            EnableGameMode(nextGameModeType);
        }

        private GameMode LoadGameMode(Type gameModeType)
        {
            if (_loadedGameModes == null)
                _loadedGameModes = new Dictionary<Type, GameMode>();

            if (_loadedGameModes.ContainsKey(gameModeType))
                return _loadedGameModes[gameModeType];

            _loadedGameModes[gameModeType] = CreateGameModeInstance(gameModeType);
            return _loadedGameModes[gameModeType];
        }

        private GameMode CreateGameModeInstance(Type gameModeType)
        {
            // The null argument list selects the parameterless constructor. A type that is not a
            // GameMode yields a NullGameMode, which LoadGameMode then caches under that type.
            var gameMode = Activator.CreateInstance(gameModeType, null) as GameMode;
            if (gameMode == null)
                return new NullGameMode();

            return gameMode;
        }
    }
}
