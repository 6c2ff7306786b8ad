using ProtoBuf;
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;

namespace Belsavel.GlobalCraftQueue
{
	/// <summary>
	/// Change event logged when a craft is enqueued; member numbers are part of the wire format and
	/// must not be renumbered.
	/// </summary>
	[ProtoContract]
  public class EnqueueGlobalCraftChangeEventMessage : ProtobufMessage, IChangeEvent
	{
		[ProtoMember(1, Name = "changeEventMessage", IsRequired = true)]
		public ChangeEventMessage ChangeEventMessage { get; private set; }
		
    /// <summary>
    /// The id of the global craft queue we're queueing in.
    /// </summary>
		[ProtoMember(2)]
		public int craftQueueId = 0;
		
		/// <summary>
		/// The id of the craft we're en-queueing.
		/// </summary>
		[ProtoMember(3)]
		public int craftId = 0;
		
		/// <summary>
		/// The slot on the global craft queue we're queueing this in.
		/// </summary>
		[ProtoMember(4)]
		public int slotIndex = 0;
		
		/// <summary>
		/// Parameterless constructor for protobuf deserialization; it leaves ChangeEventMessage
		/// unset.
		/// </summary>
		public EnqueueGlobalCraftChangeEventMessage()
		{
		}

    /// <summary>
    /// Creates a message that enqueues the specified craft on the slot
    /// specified on the global craft queue referenced.
    /// </summary>
		/// <param name="craftQueueId">Craft queue identifier.</param>
		/// <param name="craftId">Craft identifier.</param>
		public EnqueueGlobalCraftChangeEventMessage(int craftQueueId,
		                                            int craftId, int slotIndex) : this()
		{
		  // Each new event gets its own ChangeEventMessage; the caller sets its time afterwards.
		  this.ChangeEventMessage = new ChangeEventMessage();
		  this.craftQueueId = craftQueueId;
		  this.craftId = craftId;
		  // slotIndex is the queue length before the craft is added, so the first craft of an
		  // empty queue uses 0.
		  this.slotIndex = slotIndex;
		}
	}
}
