/*
 * A reward that applies itself and supplies sprite names, display text and a count.
 */
namespace Belsavel.Rewards
{
	public interface IReward
	{
		void Apply();
		string DisplaySpriteName();
		string DisplayInteractiveSpriteName();
		string DisplayText();
		int Count();
	}
}
