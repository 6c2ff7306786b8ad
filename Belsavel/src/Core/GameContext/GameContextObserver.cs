/*
 * Relays one game-context property to the components on this GameObject. Subscribe registers the
 * observer with the provider. Each OnNext value is then wrapped in GameContextUpdatedArgs and sent
 * as "GameContextUpdated", and nothing fails if no component handles it. At most one subscription
 * is held at a time, and it is disposed on completion, on destroy, or before resubscribing.
 * OnError only logs, so the subscription stays open.
 */
using System;
using UnityEngine;

namespace Belsavel.Core.GameContext
{
    /// <summary>
    /// Watches one game-context property. Each time the server sends it, the observer sends
    /// GameContextUpdated(GameContextUpdatedArgs) to the components of its GameObject.
    /// </summary>
    public class GameContextObserver : MonoBehaviour, IPropertyObserver<GameContextController>
    {
        public class GameContextUpdatedArgs
        {
            public object value;

            public GameContextUpdatedArgs(object value)
            {
                this.value = value;
            }
        }

        public string propertyName;
        public GameContextController provider;

        private IDisposable _subscription;

        public void Subscribe()
        {
            // Drops any earlier subscription first, so calling Subscribe again leaves one
            // subscription rather than two.
            Unsubscribe();
            // provider must be set before this call; if it is null, this line throws.
            _subscription = provider.Subscribe(this);
        }

        private void Unsubscribe()
        {
            if (_subscription != null)
            {
                _subscription.Dispose();
                // Cleared so that a later call, such as OnDestroy after OnCompleted, does nothing.
                _subscription = null;
            }
        }

        private void OnDestroy()
        {
            Unsubscribe();
        }

        public void OnCompleted()
        {
            Unsubscribe();
        }

        public void OnError(Exception exception)
        {
            Debug.LogWarning("Game context observer for " + propertyName + ": " + exception.Message);
        }

        public void OnNext(GameContextController value, object propertyValue)
        {
            // Only the property value is forwarded; the controller argument is ignored.
            SendMessage("GameContextUpdated", new GameContextUpdatedArgs(propertyValue), SendMessageOptions.DontRequireReceiver);
        }

        public string GetObservedProperty()
        {
            return propertyName;
        }
    }
}
