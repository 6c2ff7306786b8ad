/*
 * Resolves the object names from a tutorial message to scene objects with GameObject.Find and
 * caches the result on first use; the transform and component lists are derived from that cached
 * array and cached in turn.
 */
using System.Linq;
using Belsavel.Core;
using UnityEngine;

namespace Belsavel.Tutorials
{
	public class TutorialActionGameObjectInfo : ITutorialActionInfo
	{
		public string[] layerNames = new string[]{};

		/// <summary>
		/// Caches are filled on first call and never cleared, not even by LoadFromMessage, so
		/// objects that appear later are not picked up.
		/// </summary>
		private GameObject[] _cachedObjects = null;
		private Transform[]  _cachedTransforms = null;
		private Component[]  _cachedComponents = null;

		private string[] _objectNames;

		public TutorialActionGameObjectInfo()
		{
		}

		public TutorialActionGameObjectInfo(TutorialActionMessage message)
		{
			LoadFromMessage(message);
		}

		public void LoadFromMessage(TutorialActionMessage message)
		{
			this._objectNames = message.gameObjectInfo.names;
			this.layerNames = message.gameObjectInfo.layers;
		}

		public GameObject[] GetObjectList()
		{
			if (this._cachedObjects != null)
				return this._cachedObjects;
			
			// Names with no match are dropped and order is kept: three names with one missing give
			// a two-element array.
			this._cachedObjects = this._objectNames.Select(name => new { name, gameObject = GameObject.Find(name) })
												   .Where(a => a.gameObject != null)
												   .Select(a => a.gameObject)
												   .ToArray();
			return this._cachedObjects;
		}

		public Transform[] GetTransformList()
		{
			if (this._cachedTransforms != null)
				return this._cachedTransforms;

			var objectList = this.GetObjectList();
			this._cachedTransforms = objectList.Where(gameObject => gameObject != null)
											   .Select(gameObject => gameObject.transform)
											   .ToArray();

			return this._cachedTransforms;
		}

		/// <summary>
		/// One cache serves every T: the array built for the first type asked for is returned for
		/// any later type.
		/// </summary>
		public Component[] GetComponentList<T> () where T : Component
		{
			if (this._cachedComponents != null)
				return this._cachedComponents;

			var objectList = this.GetObjectList();
			this._cachedComponents = objectList.Where((GameObject gameObject) => gameObject != null && gameObject.HasComponent<T>()).Select((GameObject gameObject) => gameObject.GetComponent<T> ()).ToArray ();

			return this._cachedComponents;
		}
	}
}
