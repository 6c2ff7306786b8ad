/*
 * Keeps a list of poolable view controllers sized to the count the delegate reports. Refresh
 * refreshes those that remain, dismisses surplus ones, and makes and presents missing ones, while
 * enumeration walks the live list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Belsavel.UI
{
	public class ViewControllerPool<T> : IEnumerable where T : IPoolableViewController
	{
		IViewControllerPoolDelegate<T> _delegate;

		List<T> _viewControllers = new List<T>();

		public ViewControllerPool(IViewControllerPoolDelegate<T> inDelegate)
		{
			_delegate = inDelegate;
		}

		public IEnumerator GetEnumerator()
		{
			return new ViewControllerPoolEnumerator<T>(_viewControllers);
		}

		public T this[int index]
		{
			get
			{
				// Out-of-range indices log an error and return default(T) instead of throwing.
				if(_viewControllers.Count > index && index >= 0)
				{
					return _viewControllers[index];
				}
				Debug.LogError("Attempting to access an invalid ViewController index in the ViewControllerPool.");
				return default(T);
			}
		}

		public void Refresh()
		{
			// Remove extra ViewControllers
			for(int i = _viewControllers.Count - 1; i >= 0; i--)
			{
				T viewController = _viewControllers[i];
				// With 5 controllers and a PoolCount of 3, indices 4 and 3 are dismissed and
				// removed, then 2, 1 and 0 are refreshed in place; going backwards keeps unvisited
				// indices valid.
				if(i < _delegate.PoolCount)
				{
					_delegate.RefreshPoolableViewController(viewController, i);
				}
				else
				{
					viewController.Dismiss();
					_viewControllers.Remove(viewController);
				}
			}
			// Add new ViewControllers
			for(int j = _viewControllers.Count; j < _delegate.PoolCount; j++)
			{
				T newViewController = _delegate.MakePoolableViewController(j);
				newViewController.Present();
				_viewControllers.Add(newViewController);
			}
		}

		public void Clear()
		{
			foreach(T viewController in _viewControllers)
			{
				viewController.Dismiss();
			}
			_viewControllers.Clear();
		}
	}

	public class ViewControllerPoolEnumerator<T> : IEnumerator
	{
		List<T> _viewControllers;

		/// <summary>
		/// Holds the pool's own list rather than a copy, so changes made during enumeration are
		/// seen.
		/// </summary>
		public ViewControllerPoolEnumerator(List<T> viewControllers)
		{
			_viewControllers = viewControllers;
		}

		int _position = -1;
		public bool MoveNext()
		{
			_position++;
			return (_position < _viewControllers.Count);
		}

		public void Reset()
		{
			_position = -1;
		}

		public object Current 
		{
			get 
			{
				try 
				{
					return _viewControllers[_position];
				}
				catch(System.IndexOutOfRangeException) 
				{
					throw new System.InvalidOperationException();
				}
			}
		}
	}
}
