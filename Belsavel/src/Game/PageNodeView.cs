using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// A map node that leads to another page of the world map; tapping it loads that page.
	/// </summary>
	public class PageNodeView : MonoBehaviour
	{
		public int pageId;
		/// <summary>
		/// The map's controller, set by the map when it loads the node (a prefab cannot hold it).
		/// </summary>
		[System.NonSerialized]
		public WorldMapRegionsController controller;

		/// <summary>
		/// Points the node at otherPageId, the page that lies beyond it as seen from currentPageId.
		/// </summary>
		public void SetupForPage(WorldMapRegionsController regionsController, int currentPageId, int otherPageId)
		{
			controller = regionsController;
			pageId = otherPageId;
		}

		void OnMouseUpAsButton()
		{
			if (controller != null && pageId > 0)
			{
				controller.OnPageNodeTapped(pageId);
			}
		}
	}
}
