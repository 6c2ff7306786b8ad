using Belsavel.Core;
using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// Pages a wrapping collection: the element objects under rootContent stay where they are and
	/// are rebound to the data indices one page further or back, wrapping around the data count.
	/// The collection view on this object is told of each rebinding.
	/// </summary>
	public class ScrollRectWrap : MonoBehaviour
	{
		public RectTransform rootContent;

		int _elementsCount;
		int _firstIndex;

		public void Initialize(int elementsCount, int startIndex)
		{
			_elementsCount = elementsCount;
			_firstIndex = MathUtils.Wrap(startIndex, 0, elementsCount);
		}

		public void PageForward()
		{
			MoveFirstIndex(1);
		}

		public void PageBack()
		{
			MoveFirstIndex(-1);
		}

		void MoveFirstIndex(int step)
		{
			if (_elementsCount == 0 || rootContent == null)
			{
				return;
			}

			ICollectionView collectionView = GetComponent<ICollectionView>();
			int previousFirstIndex = _firstIndex;
			_firstIndex = MathUtils.Wrap(_firstIndex + step, 0, _elementsCount);

			for (int i = 0; i < rootContent.childCount; i++)
			{
				GameObject element = rootContent.GetChild(i).gameObject;
				int previousIndex = (previousFirstIndex + i) % _elementsCount;
				int index = (_firstIndex + i) % _elementsCount;

				element.name = index.ToString();
				if (collectionView != null)
				{
					collectionView.OnElementHide(previousIndex, element);
					collectionView.OnElementShow(index, element);
				}
			}
		}
	}
}
