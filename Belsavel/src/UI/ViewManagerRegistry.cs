using System.Collections.Generic;
using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// Knows every live ViewManager; the first one registered is the main one. When none is
	/// registered, MainViewManager makes one on a new canvas, the way the start scene's canvas would
	/// have carried it.
	/// </summary>
	public static class ViewManagerRegistry
	{
		const string kMainCanvasName = "MainCanvas";

		static List<ViewManager> _viewManagers = new List<ViewManager>();

		public static ViewManager MainViewManager
		{
			get
			{
				// Destroyed managers compare equal to null and are dropped here.
				_viewManagers.RemoveAll(viewManager => viewManager == null);

				if (_viewManagers.Count == 0)
				{
					GameObject canvas = new GameObject(kMainCanvasName, typeof(RectTransform));
					canvas.AddComponent<Canvas>();
					// Awake registers the new manager.
					canvas.AddComponent<ViewManager>();
				}

				return _viewManagers[0];
			}
		}

		public static void Register(ViewManager viewManager)
		{
			if (!_viewManagers.Contains(viewManager))
			{
				_viewManagers.Add(viewManager);
			}
		}

		public static void Unregister(ViewManager viewManager)
		{
			_viewManagers.Remove(viewManager);
		}
	}
}
