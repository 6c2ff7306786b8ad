using System;
using System.Collections.Generic;
using UnityEngine;

namespace Belsavel.Core.API {
	/// <summary>
	/// Runs actions handed in from worker threads on the main thread, in the order they were added,
	/// during the next Update.
	/// </summary>
	public class ThreadEventProcessor : Singleton<ThreadEventProcessor> {

		private readonly Queue<Action> _actions = new Queue<Action>();

		/// <summary>
		/// Safe to call from any thread.
		/// </summary>
		public void AddAction(Action action) {
			lock (_actions) {
				_actions.Enqueue(action);
			}
		}

		/// <summary>
		/// Also runs the actions that the ones run here add, so a chain of actions ends in the same
		/// frame.
		/// </summary>
		private void Update() {
			while (true) {
				Action action;
				lock (_actions) {
					if (_actions.Count == 0) {
						return;
					}
					action = _actions.Dequeue();
				}
				action();
			}
		}
	}
}
