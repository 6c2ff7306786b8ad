/*
 * Passes Unity's OnBecameVisible and OnBecameInvisible callbacks for this object's renderer on as
 * events. The events start with empty delegates, so raising them needs no check.
 */
using UnityEngine;

namespace Belsavel.CellBoard
{
    public class CellItemVisibilityChecker : MonoBehaviour
    {
        public delegate void ItemBecameInvisibleDelegate();
        public delegate void ItemBecameVisibleDelegate();
        
        public event ItemBecameInvisibleDelegate ItemBecameInvisible = delegate{};
        public event ItemBecameVisibleDelegate ItemBecameVisible = delegate{};
        
        void OnBecameInvisible()
        {
            ItemBecameInvisible();
        }
        
        void OnBecameVisible()
        {
            ItemBecameVisible();
        }
        
    }
}
