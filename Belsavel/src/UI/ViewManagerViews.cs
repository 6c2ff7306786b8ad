using System.Collections.Generic;
using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// The view lists and the store of views kept for reuse.
	/// </summary>
	public partial class ViewManager
	{
		Dictionary<string, List<GameObject>> _reusableViews = new Dictionary<string, List<GameObject>>();

		/// <summary>
		/// Attached (active) views only, in child order, so the last entry is the top one.
		/// </summary>
		public List<T> GetViewComponentsList<T>() where T : Component
		{
			List<T> viewComponents = new List<T>();

			foreach (Transform childTransform in transform)
			{
				if (!childTransform.gameObject.activeSelf)
				{
					continue;
				}

				// GetComponents only reports what the view has; it never adds a component.
				T[] components = childTransform.GetComponents<T>();
				if (components.Length > 0)
				{
					viewComponents.Add(components[0]);
				}
			}

			return viewComponents;
		}

		/// <summary>
		/// The view stays a child of this manager and is deactivated by the detach of its hide;
		/// ReuseOrCreate hands it out again under the same name.
		/// </summary>
		public void StoreForReuse(GameObject viewInstance, string instanceName)
		{
			List<GameObject> views;
			if (!_reusableViews.TryGetValue(instanceName, out views))
			{
				views = new List<GameObject>();
				_reusableViews[instanceName] = views;
			}

			if (!views.Contains(viewInstance))
			{
				views.Add(viewInstance);
			}
		}

		/// <summary>
		/// Takes a stored view out of the reuse store; destroyed ones are skipped. Null when none is
		/// stored under the name.
		/// </summary>
		internal GameObject TakeStoredView(string instanceName)
		{
			List<GameObject> views;
			if (!_reusableViews.TryGetValue(instanceName, out views))
			{
				return null;
			}

			while (views.Count > 0)
			{
				GameObject view = views[views.Count - 1];
				views.RemoveAt(views.Count - 1);
				if (view != null)
				{
					return view;
				}
			}

			return null;
		}
	}
}
