using Belsavel.Core;
using Belsavel.Core.GameContext;

namespace Belsavel.Core
{
	/// <summary>
	/// The parameterless overload checks the whole requirement; the overload taking a matchable
	/// checks a single candidate.
	/// </summary>
	public interface IRequirementMatcher
	{
        /// <summary>
        /// Returns whether the requirement has been fulfilled
        /// </summary>
        /// <returns>True if the requirement has been fulfilled, false otherwise.</returns>
		bool Matches();

        /// <summary>
        /// Provides a mechanism for determining if a specific Matchable fulfills requirement.
        /// </summary>
        /// <returns><c>true</c>, if matches was used, <c>false</c> otherwise.</returns>
        /// <param name="matchable">Matchable.</param>
		bool Matches(IMatchable matchable);
	}
}
