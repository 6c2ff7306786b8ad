/*
 * Keeps the message of the latest StormAPI connection error in a static field and clears it on the
 * next successful request. Errors that are not connection errors leave the field as it was.
 */
using Belsavel.Core.API;
using UnityEngine;

namespace Belsavel.Core
{
    /// <summary>
    /// Remembers the last connection error of an API call until a call succeeds again.
    /// </summary>
    public class ConnectionErrorHandler : Singleton<ConnectionErrorHandler>
    {
        /// <summary>
        /// Null while the connection works.
        /// </summary>
        public static string lastErrorMessage = null;

        private void Awake()
        {
            // The handlers stay attached to the static events from Awake to OnDestroy, so the
            // field follows every request while this object lives.
            StormAPI.OnAPIRequestSuccess += HandleAPIRequestSuccess;
            StormAPI.OnAPIRequestError += HandleAPIRequestError;
        }

        protected override void OnDestroy()
        {
            StormAPI.OnAPIRequestSuccess -= HandleAPIRequestSuccess;
            StormAPI.OnAPIRequestError -= HandleAPIRequestError;
            base.OnDestroy();
        }

        private void HandleAPIRequestSuccess(IAPIRequest request, ResponseMessage response)
        {
            lastErrorMessage = null;
        }

        private void HandleAPIRequestError(IAPIRequest request, ResponseMessage response)
        {
            // For example, a connection error sets the message, a later error of another kind
            // keeps it, and the next success sets it back to null.
            if (response.IsConnectionError)
            {
                lastErrorMessage = response.ErrorMessage.message;
                Debug.LogWarning("Connection error: " + lastErrorMessage);
            }
        }
    }
}
