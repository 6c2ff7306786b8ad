using System;
using Belsavel.Core;

namespace Belsavel.Quests
{
    /// <summary>
    /// Matches a key/value matchable, or a holder of some, with the key whose numeric value is at
    /// least the minimum rating given (for example a level completed with 3 stars meets 2).
    /// </summary>
    public class MinRatingMatcher : IRequirementMatcher
    {
        private string _key;
        private int _minRating;

        public void SetValueToCompare(string key, int minRating)
        {
            _key = key;
            _minRating = minRating;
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
            KeyValueMatchable keyValue = matchable as KeyValueMatchable;
            if (keyValue != null)
            {
                return MatchesKeyValue(keyValue);
            }

            IKeyValueMatchableHolder holder = matchable as IKeyValueMatchableHolder;
            if (holder == null || holder.Matchables == null)
            {
                return false;
            }
            foreach (KeyValueMatchable candidate in holder.Matchables)
            {
                if (MatchesKeyValue(candidate))
                {
                    return true;
                }
            }
            return false;
        }

        private bool MatchesKeyValue(KeyValueMatchable keyValue)
        {
            if (keyValue.Key != _key || keyValue.Value == null)
            {
                return false;
            }
            double rating;
            try
            {
                rating = Convert.ToDouble(keyValue.Value);
            }
            catch (FormatException)
            {
                return false;
            }
            catch (InvalidCastException)
            {
                return false;
            }
            return rating >= _minRating;
        }
    }
}
