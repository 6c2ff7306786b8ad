/*
 * Holds only the first view passed to UpdateUniqueView; every later one is destroyed while a view
 * is held.
 */
using UnityEngine;

namespace Belsavel.UI
{
	public abstract class UniqueChildViewHolder : MonoBehaviour
	{
		GameObject _uniqueView;
		public GameObject UniqueView
		{
			get
			{
				return _uniqueView;
			}
		}
		
		public void UpdateUniqueView(GameObject uniqueView)
		{
			if(_uniqueView != null ) 
			{
				GameObject.Destroy(uniqueView);
			}
			else
			{
				_uniqueView = uniqueView;
			}
		}
	}
}
