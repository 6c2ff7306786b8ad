using UnityEngine;
using Belsavel.Core;

namespace Belsavel.CellBoard {
	/// <summary>
	/// Grid slot. Corresponds to a a single slot in a grid.
	/// </summary>
	
	public class GridSlot : MonoBehaviour {
		public IGridObject objectInSlot;

		public bool ContainsObject {
			get { return objectInSlot != null; }
		}
		
		void Awake() {
			PrefabLoader loader = gameObject.GetOrAddComponent<PrefabLoader>();
			// GetOrAddComponent reuses an existing loader; it is destroyed once the prefab
			// callback runs.
			loader.InstantiateObject("GridSlot", delegate(GameObject newItem) {
				Destroy(gameObject.GetComponent<PrefabLoader>());
			});
		}
	}
}
