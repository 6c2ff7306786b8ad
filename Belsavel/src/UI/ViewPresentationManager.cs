using System;
using System.Collections.Generic;

namespace Belsavel.UI
{
	/// <summary>
	/// Runs the show actions of view controllers. An Immediate presentation runs at once; a Background
	/// one is queued (higher priority first, then in push order) and runs when no presentation is
	/// showing. A presentation counts as showing from its run until Remove is called with the same
	/// action, which controllers do when their view is dismissed.
	/// </summary>
	public class ViewPresentationManager : Singleton<ViewPresentationManager>
	{
		class QueuedPresentation
		{
			public Action showAction;
			public int priority;
		}

		List<Action> _presented = new List<Action>();
		List<QueuedPresentation> _queued = new List<QueuedPresentation>();

		/// <summary>
		/// The priority only orders the Background queue.
		/// </summary>
		public void Push(Action showAction, ViewPresentation type, int priority = 0)
		{
			if (type == ViewPresentation.Immediate)
			{
				_presented.Add(showAction);
				showAction();
				return;
			}

			int index = _queued.FindIndex(queued => queued.priority < priority);
			if (index < 0)
			{
				index = _queued.Count;
			}
			_queued.Insert(index, new QueuedPresentation { showAction = showAction, priority = priority });

			PresentNext();
		}

		/// <summary>
		/// Delegates compare by target and method, so a controller removes with a new delegate of the
		/// same method. A queued presentation that has not run yet is dropped.
		/// </summary>
		public void Remove(Action showAction)
		{
			_presented.Remove(showAction);
			_queued.RemoveAll(queued => queued.showAction == showAction);

			PresentNext();
		}

		void PresentNext()
		{
			if (_presented.Count > 0 || _queued.Count == 0)
			{
				return;
			}

			QueuedPresentation next = _queued[0];
			_queued.RemoveAt(0);
			_presented.Add(next.showAction);
			next.showAction();
		}
	}
}
