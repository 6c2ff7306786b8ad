/*
 * Fills a wrapping scroll list with a fixed number of recycled element objects. ReloadData sizes
 * the Content children to the allocated count and maps each slot to a data index, starting at the
 * provider's starting index and wrapping past the end. It hands each element to the selector and
 * the callback subscriber. Once every slot is filled, a coroutine initializes the ScrollRectWrap
 * and raises OnAllocationCompleteCallback. Both DataProvider and WrapDataProvider must be set
 * before ReloadData.
 */
using System.Collections;
using Belsavel.Core;
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.UI {
	[RequireComponent(typeof(ScrollRectWrap))]
	public class CollectionWrapView : MonoBehaviour, ICollectionView {
		private IElementFactory _elementFactory;
		private ScrollRectWrap _scrollRectWrap;
		private ICollectionWrapViewDataProvider _wrapDataProvider;
		private ICollectionViewDataProvider _dataProvider;
		public System.Action OnAllocationCompleteCallback = () => {};

		#region Properties
		public RectTransform Content {
			get {
				return _scrollRectWrap.rootContent;
			}
		}

		public ICollectionWrapViewDataProvider WrapDataProvider {
			get {
				return _wrapDataProvider;
			}
			set {
				_wrapDataProvider = value;	
			}		
		}

		#endregion 

		void Awake() {
			_scrollRectWrap = GetComponent<ScrollRectWrap>();
			// A factory already on the same object wins; otherwise a default ElementFactory is
			// added.
			_elementFactory = GetComponent<IElementFactory>();
			if (_elementFactory == null) {
				_elementFactory = gameObject.AddComponent<ElementFactory>();
			}
		}

		public void PageForward() {
			_scrollRectWrap.PageForward();
		}

		public void PageBack() {
			_scrollRectWrap.PageBack();
		}
		#region ICollectionView implementation
		public ICollectionViewDataProvider DataProvider { 
			get {
				return _dataProvider;
			}
			set {
				// Forwarded to the factory only if Awake has already found or added it.
				_dataProvider = value;
				if (_elementFactory != null) {
					_elementFactory.DataProvider = _dataProvider;			
				}
			}	
		}

		public IElementSelector ElementSelector { get; private set; }

		public ICollectionElementCallbackSubscriber ElementCallbackSubscriber { get; set; }

		public void ReloadData() {

			if (DataProvider == null) {
				Debug.LogError("CollectionView requires a data provider implementing IDataProvider interface.");
				return;
			}

			if (DataProvider.GetElementsCount() == 0) {
				return;
			}

			int elementsAllocatedCount = _wrapDataProvider.GetAllocatedElementsCount();
			int startingIndex = MathUtils.Wrap(_wrapDataProvider.GetStartingElementIndex(), 0, DataProvider.GetElementsCount());
			int numHasAllocated = 0;

			/*
			 *  First, rollback all extraneous elements.
			 */
			for (int i = Content.childCount - 1; i >= elementsAllocatedCount; --i) {
				// Destroy is deferred to the end of the frame, so childCount still counts these
				// children in the passes below; both later passes are also bounded by
				// elementsAllocatedCount.
				Transform child = Content.GetChild(i);
				Destroy(child.gameObject);
			}

			/*
			 * Second, update the first *all_elements_count* elements.
			 */
			for (int i = 0; i < Content.childCount && i < elementsAllocatedCount; ++i) {
				// Example: with 10 elements, 4 allocated, start 8 and 2 existing children, slots 0
				// and 1 show 8 and 9 here, and the loop below loads slots 2 and 3 as 0 and 1.
				int elementIndex = (startingIndex + i) % DataProvider.GetElementsCount();
				GameObject existingElement = Content.GetChild(i).gameObject;
				existingElement.name = elementIndex.ToString();
				OnElementShow(elementIndex, existingElement);
				++numHasAllocated;
				if (numHasAllocated >= elementsAllocatedCount) {
					StartCoroutine(DelayedOnAllocationComplete());
				}
			}

			/*
			 * If there are still room, create enough to fill out.
			 */
			for (int i = Content.childCount; i < elementsAllocatedCount; ++i) {
				// index is declared inside the loop, so each load callback keeps its own slot's
				// value even if it runs later.
				int index = (startingIndex + i) % DataProvider.GetElementsCount();
				string elementName = DataProvider.GetElementName(index);

				_elementFactory.LoadElement(elementName, (GameObject loadedElement) => {
					loadedElement.name = index.ToString();
					loadedElement.transform.SetParent(Content, false);					
					OnElementShow(index, loadedElement);
					// The counter is shared by both passes and the load callbacks. With 0
					// allocated elements it is never checked, so the completion coroutine never
					// starts.
					++numHasAllocated;
					if (numHasAllocated >= elementsAllocatedCount) {						
						StartCoroutine(DelayedOnAllocationComplete());
					}
				});
			}
		}

		#endregion
			
		// Calling this method 1 frame later to make sure Content Anchors & Pivot are updated
		IEnumerator DelayedOnAllocationComplete() {
			yield return null;
			_scrollRectWrap.Initialize(DataProvider.GetElementsCount(), _wrapDataProvider.GetStartingElementIndex());
			OnAllocationCompleteCallback();
		}

		public void OnElementHide(int elementId, GameObject element) {
			CleanupElementComponent(element.GetComponent<ICollectionViewElement>(), elementId);
		}

		public void OnElementShow(int elementId, GameObject element) {
			SetupElementComponent(element.GetComponent<ICollectionViewElement>(), elementId);
		}

		/// <summary>
		/// Elements without an ICollectionViewElement component are left untouched; cleanup below
		/// runs the subscriber and the selector in the reverse of this order.
		/// </summary>
		private void SetupElementComponent(ICollectionViewElement element, int elementId) {
			if (element == null) {
				return;
			}
			element.Index = elementId;

			if (ElementSelector != null) {
				ElementSelector.SetupSelectionObject(element as ISelectableElement);
			}

			if (ElementCallbackSubscriber != null) {
				ElementCallbackSubscriber.OnSetupElement(element);
			}
		}

		private void CleanupElementComponent(ICollectionViewElement element, int elementId) {
			if (element == null) {
				return;
			}

			if (ElementCallbackSubscriber != null) {
				ElementCallbackSubscriber.OnCleanupElement(element);
			}

			if (ElementSelector != null) {
				ElementSelector.CleanupSelectionObject(element as ISelectableElement);
			}
		}
	}
}
