using System.Collections.Generic;
using UnityEngine;

namespace Belsavel.Core
{
	/// <summary>
	/// Keeps inactive objects by prefab name for reuse. AddObject stores one (up to a limit per name;
	/// beyond it the object is destroyed), and InstantiateOnObject hands one out again, active,
	/// under a new parent. IRecyclable components are told on store and on reuse.
	/// </summary>
	public class ObjectPool : Singleton<ObjectPool>
	{
		Dictionary<string, List<GameObject>> _pooledObjects = new Dictionary<string, List<GameObject>>();

		public void AddObject(GameObject pooledObject, string prefabName, int poolLimit)
		{
			if (pooledObject == null)
			{
				return;
			}

			List<GameObject> pooledObjects;
			if (!_pooledObjects.TryGetValue(prefabName, out pooledObjects))
			{
				pooledObjects = new List<GameObject>();
				_pooledObjects[prefabName] = pooledObjects;
			}

			if (pooledObjects.Count >= poolLimit)
			{
				Destroy(pooledObject);
				return;
			}

			foreach (IRecyclable recyclable in pooledObject.GetComponentsInChildren<IRecyclable>(true))
			{
				recyclable.OnStore();
			}

			pooledObject.SetActive(false);
			pooledObject.transform.SetParent(transform, false);
			pooledObjects.Add(pooledObject);
		}

		/// <summary>
		/// Null when nothing is pooled under the name, so the caller loads the prefab instead.
		/// </summary>
		public GameObject InstantiateOnObject(GameObject onObject, string prefabName)
		{
			List<GameObject> pooledObjects;
			if (!_pooledObjects.TryGetValue(prefabName, out pooledObjects))
			{
				return null;
			}

			while (pooledObjects.Count > 0)
			{
				GameObject pooledObject = pooledObjects[pooledObjects.Count - 1];
				pooledObjects.RemoveAt(pooledObjects.Count - 1);

				// Objects destroyed while pooled (with their parent, for example) are skipped.
				if (pooledObject == null)
				{
					continue;
				}

				pooledObject.transform.SetParent(onObject.transform, false);
				pooledObject.SetActive(true);

				foreach (IRecyclable recyclable in pooledObject.GetComponentsInChildren<IRecyclable>(true))
				{
					recyclable.OnReuse();
				}

				return pooledObject;
			}

			return null;
		}
	}
}
