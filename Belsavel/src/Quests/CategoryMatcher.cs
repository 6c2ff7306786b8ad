using Belsavel.Core;
using Belsavel.Items;

namespace Belsavel.Quests
{
    /// <summary>
    /// Matches an item matchable whose board item has the category and, unless the subcategory
    /// is 0 (any), the subcategory.
    /// </summary>
    public class CategoryMatcher : IRequirementMatcher
    {
        private int _category;
        private int _subcategory;

        public void SetValueToCompare(int category, int subcategory)
        {
            _category = category;
            _subcategory = subcategory;
        }

        /// <summary>
        /// There is no requirement without a candidate, so this is false.
        /// </summary>
        public bool Matches()
        {
            return false;
        }

        public bool Matches(IMatchable matchable)
        {
            IItemMatchable itemMatchable = matchable as IItemMatchable;
            if (itemMatchable == null)
            {
                return false;
            }

            ICellBoardItemMessage item = CellBoardItemList.Instance.LoadById(itemMatchable.ItemId);
            if (item == null)
            {
                return false;
            }

            return item.CellBoardItem.category == _category
                && (_subcategory == 0 || item.CellBoardItem.subCategory == _subcategory);
        }
    }
}
