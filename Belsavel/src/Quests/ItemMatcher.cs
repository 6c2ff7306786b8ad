using Belsavel.Core;

namespace Belsavel.Quests
{
    /// <summary>
    /// Matches an item matchable (an event naming an item) by its item id.
    /// </summary>
    public class ItemMatcher : IRequirementMatcher
    {
        private int _itemId;

        public void SetValueToCompare(int itemId)
        {
            _itemId = itemId;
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
            return itemMatchable != null && itemMatchable.ItemId == _itemId;
        }
    }
}
