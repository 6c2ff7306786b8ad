/*
 * Expands a reward descriptor into a list of IReward objects.
 */
using System.Collections.Generic;

namespace Belsavel.Rewards
{
	public interface IRewardFactory
	{
		List<IReward> MakeRewardsWithDescriptor(IRewardDescriptor descriptor);
	}
}
