/*
 * Gives read-only access to a base CategorySlotMessage.
 */
using Belsavel.Core.Protobuf;

namespace Belsavel.Market
{
	public interface ICategorySlotMessage
	{
		CategorySlotMessage BaseCategorySlot { get; }
	}
}
