using System.Collections.Generic;

using Belsavel.Core;

namespace Belsavel.Core
{
    /// <summary>
    /// Exposes several key/value matchables that a requirement matcher checks as one group.
    /// </summary>
    public interface IKeyValueMatchableHolder : IMatchable
    {
        // Keys within Matchable should be unique within the IRequirementMatcher, unless combination with AndOr_words provides uniqueness.
        List<KeyValueMatchable> Matchables { get; }
    }
}
