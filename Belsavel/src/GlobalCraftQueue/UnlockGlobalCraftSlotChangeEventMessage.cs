using ProtoBuf;
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;

namespace Belsavel.GlobalCraftQueue
{
	/// <summary>
	/// Change event logged when one more slot of a queue is unlocked for favor points.
	/// </summary>
	[ProtoContract]
  public class UnlockGlobalCraftSlotChangeEventMessage : ProtobufMessage, IChangeEvent
  {
    [ProtoMember(1, Name = "changeEventMessage", IsRequired = true)]
    public ChangeEventMessage ChangeEventMessage { get; private set; }

    /// <summary>
    /// The global craft queue id that is being updated
    /// </summary>
    [ProtoMember(2)]
    public int craftQueueId = 0;

    /// <summary>
    /// The slot that was unlocked.
    /// </summary>
    [ProtoMember(3)]
    public int slotIndex = 0;

    public UnlockGlobalCraftSlotChangeEventMessage()
    {
    }

    /// <summary>
    /// slotIndex is the unlocked slot count before unlocking, so with 2 slots unlocked the new slot
    /// is index 2.
    /// </summary>
    public UnlockGlobalCraftSlotChangeEventMessage(int craftQueueId, int slotIndex) : this()
    {
      this.ChangeEventMessage = new ChangeEventMessage();
      this.craftQueueId = craftQueueId;
      this.slotIndex = slotIndex;
    }
  }
}
