using System;
using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// Makes the element objects of a collection view by prefab name.
	/// </summary>
	public interface IElementFactory
	{
		ICollectionViewDataProvider DataProvider { set; }

		void LoadElement(string elementName, Action<GameObject> callback);
	}
}
