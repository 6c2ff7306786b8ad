using ProtoBuf;
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;

namespace Belsavel.GlobalCraftQueue
{
	/// <summary>
	/// Change event logged when a queued craft is finished early; favorCost records the favor
	/// points charged at that moment.
	/// </summary>
	[ProtoContract]
  public class FertilizeGlobalCraftChangeEventMessage : ProtobufMessage, IChangeEvent
	{
		[ProtoMember(1, Name = "changeEventMessage", IsRequired = true)]
		public ChangeEventMessage ChangeEventMessage { get; private set; }
		
    /// <summary>
    /// The id of the global craft queue we're fertilizing in.
    /// </summary>
		[ProtoMember(2)]
		public int craftQueueId = 0;
		
		/// <summary>
		/// The id of the craft we're fertilizing.
		/// </summary>
		[ProtoMember(3)]
		public int craftId = 0;
		
		/// <summary>
		/// The slot on the global craft queue we're fertilizing.
		/// </summary>
		[ProtoMember(4)]
		public int slotIndex = 0;

    /// <summary>
    /// The cost of the fertilization.
    /// </summary>
    [ProtoMember(5)]
    public int favorCost = 0;
		
		/// <summary>
		/// Parameterless constructor for protobuf deserialization; it leaves ChangeEventMessage
		/// unset.
		/// </summary>
		public FertilizeGlobalCraftChangeEventMessage()
		{
		}

    /// <summary>
    /// Creates a message that fertilizes the specified craft on the slot
    /// specified on the global craft queue referenced.
    /// </summary>
		/// <param name="craftQueueId">Craft queue identifier.</param>
		/// <param name="craftId">Craft identifier.</param>
    /// <param name="favorCost">Favor cost.</param>
		public FertilizeGlobalCraftChangeEventMessage(int craftQueueId,
		                                            int craftId, int slotIndex, int favorCost) : this()
		{
		  // Each new event gets its own ChangeEventMessage; FertilizeGlobalCraft sets its time
		  // afterwards.
		  this.ChangeEventMessage = new ChangeEventMessage();
		  this.craftQueueId = craftQueueId;
		  this.craftId = craftId;
		  this.slotIndex = slotIndex;
		  // The cost is stored rather than recomputed, since the prorated cost depends on the time
		  // of the action.
		  this.favorCost = favorCost;
		}
	}
}
