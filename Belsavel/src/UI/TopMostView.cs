/*
 * Every frame, moves its object back to the last sibling of its parent view manager whenever
 * another view has taken that place, keeping it drawn above the others.
 */
using Belsavel.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.UI
{
	public class TopMostView : MonoBehaviour
	{
		ViewManager _parentViewManager;

		ViewManager ParentViewManager
		{
			get
			{
				if (_parentViewManager == null)
				{
					_parentViewManager = ViewManager.GetParentViewManager(transform);
				}

				return _parentViewManager;
			}
		}

		void Update()
		{
			if (!ParentViewManager.IsTopView(gameObject))
			{
				ParentViewManager.MoveToTop(gameObject);
			}
		}
	}
}
