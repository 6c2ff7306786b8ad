namespace Belsavel.Expansion
{
	// ExpansionFeatureListener functionality for implementing Expansions.
	public interface IExpansionFeatureListener
	{
		/// <summary>
		/// Returns false when the expansion cannot be started.
		/// </summary>
		bool StartUserExpansion(int expansionId);
		void FinishUserExpansion(int expansionId, int groundTileId);
	}
}
