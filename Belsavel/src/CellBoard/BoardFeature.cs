/*
 * Base for board components that rebuild themselves on game-context updates: Awake subscribes and
 * calls the subclass hook, OnDestroy unsubscribes, and ReloadData runs on the first update and on
 * every later one that includes the Board key.
 */
using System.Collections.Generic;
using Belsavel.Core.GameContext;
using UnityEngine;

namespace Belsavel.CellBoard
{
    public abstract class BoardFeature : MonoBehaviour
    {
        #region Monobehavior Methods
        protected BoardFeature() {}

        protected bool Initialized { get; set; }
        
        void Awake()
        {
            // Reset before subscribing so the first context update always triggers a reload,
            // whatever keys it carries.
            Initialized = false;
            GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated;
            HandleAwake();
        }

        void OnDestroy()
        {
            GameContextController.OnGameContextUpdated -= HandleOnGameContextUpdated;
            HandleOnDestroy();
        }

        protected virtual void HandleAwake()
        {
        }

        protected virtual void HandleOnDestroy()
        {
        }
        #endregion

        #region Refresh Board

        private void HandleOnGameContextUpdated(Dictionary<string, object> updatedKeys)
        {
            // We want to update if the board changes, or if this is the first refresh and we just haven't initialized yet
            if (updatedKeys.ContainsKey("Board") || !Initialized)
            {
                Initialized = true;
                ReloadData();
            }
        }

        #endregion

        protected abstract void ReloadData();
    }
}
