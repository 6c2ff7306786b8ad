using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// A view that lays out element objects for the data of its provider.
	/// </summary>
	public interface ICollectionView
	{
		ICollectionViewDataProvider DataProvider { get; set; }

		IElementSelector ElementSelector { get; }

		ICollectionElementCallbackSubscriber ElementCallbackSubscriber { get; set; }

		void ReloadData();

		/// <summary>
		/// An element object is bound to a data index.
		/// </summary>
		void OnElementShow(int elementId, GameObject element);

		/// <summary>
		/// An element object lets go of its data index.
		/// </summary>
		void OnElementHide(int elementId, GameObject element);
	}
}
