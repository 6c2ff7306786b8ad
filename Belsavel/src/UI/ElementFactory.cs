using System;
using Belsavel.Core;
using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// The default element factory: loads each element prefab under this object with PrefabLoader;
	/// the collection view reparents it.
	/// </summary>
	public class ElementFactory : MonoBehaviour, IElementFactory
	{
		public ICollectionViewDataProvider DataProvider { private get; set; }

		public void LoadElement(string elementName, Action<GameObject> callback)
		{
			PrefabLoader.InstantiateOnObject(gameObject, elementName, callback);
		}
	}
}
