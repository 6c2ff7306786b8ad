using Belsavel.Core;

namespace Belsavel.Quests
{
    /// <summary>
    /// Matches a key/value matchable, or a holder of some, with the key whose value equals the
    /// one given, compared as text.
    /// </summary>
    public class KeyValueMatcher : IRequirementMatcher
    {
        protected string _key;
        private string _value;

        public void SetValueToCompare(string key, string value)
        {
            _key = key;
            _value = value;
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
            return keyValue.Key == _key && keyValue.Value != null && ValueMatches(keyValue.Value);
        }

        /// <summary>
        /// The candidate's value equals the one given, compared as text.
        /// </summary>
        protected virtual bool ValueMatches(object value)
        {
            return value.ToString() == _value;
        }
    }
}
