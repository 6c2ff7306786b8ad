/*
 * A game-context model over an OrderSlotListMessage. Its Slots property returns a new empty array
 * when the slots field is missing, so callers never receive null from it.
 */
namespace Belsavel.OrderBoard
{
    public class OrderSlotList : Belsavel.Core.GameContextModel<OrderSlotListMessage, OrderSlotList>
    {
        public OrderSlotList() : base()
        {

        }

        public SingleOrderSlotMessage[] Slots
        {
            get
            {
                if (Data.slots != null)
                {
                    return Data.slots;
                }
                else
                {
                    return new SingleOrderSlotMessage[0] {};
                }
            }
        }
    }
}
