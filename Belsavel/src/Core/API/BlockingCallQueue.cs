using System.Collections.Generic;
using UnityEngine;

namespace Belsavel.Core.API {
	/// <summary>
	/// Blocking calls wait here while another blocking call is in flight. When that call finishes,
	/// successfully or not, the slot is released and the oldest waiting call is sent.
	/// </summary>
	public class BlockingCallQueue {

		/// <summary>
		/// Only the queue of the last StormAPI.Init handles the API events.
		/// </summary>
		private static BlockingCallQueue _current;

		private Queue<QueuedBlockingCallDetails> _queue = new Queue<QueuedBlockingCallDetails>();

		public bool BlockingCallInProgress { get; set; }

		public BlockingCallQueue() {
			if (_current != null) {
				_current.Unsubscribe();
			}
			_current = this;

			StormAPI.OnAPIRequestSuccess += HandleAPIRequestFinished;
			StormAPI.OnAPIRequestError += HandleAPIRequestFinished;
		}

		public int Count {
			get { return _queue.Count; }
		}

		public void Enqueue(IAPIRequest requestMessage, IAPIRequestObserver observer) {
			_queue.Enqueue(new QueuedBlockingCallDetails(requestMessage, observer));
		}

		private void Unsubscribe() {
			StormAPI.OnAPIRequestSuccess -= HandleAPIRequestFinished;
			StormAPI.OnAPIRequestError -= HandleAPIRequestFinished;
		}

		private void HandleAPIRequestFinished(IAPIRequest request, ResponseMessage response) {
			if (!request.RequestMessage.IsBlockingCall) {
				return;
			}

			BlockingCallInProgress = false;

			if (_queue.Count > 0) {
				// Sent after the finished call's own observer has run, so that, for example, a call
				// queued behind login goes out once the login is handled.
				Singleton<ThreadEventProcessor>.Instance.AddAction(SendNext);
			}
		}

		private void SendNext() {
			if (BlockingCallInProgress || _queue.Count == 0) {
				return;
			}

			QueuedBlockingCallDetails next = _queue.Dequeue();

			// The header took the session token held when the message was built; a call that waited
			// behind login takes the new one.
			string sessionToken = Singleton<StormAPI>.Instance.sessionToken;
			if (!string.IsNullOrEmpty(sessionToken)) {
				next.requestMessage.RequestMessage.st = sessionToken;
			}

			Singleton<StormAPI>.Instance.PerformRequest(next.requestMessage, next.observer);
		}
	}
}
