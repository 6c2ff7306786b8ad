using System;

namespace Belsavel.Quests
{
    /// <summary>
    /// Matches a key/value matchable, or a holder of some, with the key whose numeric value is at
    /// least the minimum rating given (for example a level completed with 3 stars meets 2).
    /// </summary>
    public class MinRatingMatcher : KeyValueMatcher
    {
        private int _minRating;

        public void SetValueToCompare(string key, int minRating)
        {
            _key = key;
            _minRating = minRating;
        }

        protected override bool ValueMatches(object value)
        {
            double rating;
            try
            {
                rating = Convert.ToDouble(value);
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
