/*
 * Storage for user expansions: a count, lookup by expansion id, and adding a new
 * UserExpansionMessage.
 */
using Belsavel.CellBoard;

namespace Belsavel.Expansion
{
	// Datasource functionality for the Expansions
	public interface IExpansionFeatureDatasource
	{
		int NumUserExpansions();
		UserExpansionMessage UserExpansion(int expansionId);
		void AddUserExpansion(UserExpansionMessage expansion);
	}
}
