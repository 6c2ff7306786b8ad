using ProtoBuf;
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;

namespace Belsavel.GlobalCraftQueue
{
	/// <summary>
	/// Change event logged when the front craft's product is moved into storage; member numbers are
	/// wire format.
	/// </summary>
	[ProtoContract]
  public class StoreGlobalCraftChangeEventMessage : ProtobufMessage, IChangeEvent
	{
		[ProtoMember(1, Name = "changeEventMessage", IsRequired = true)]
		public ChangeEventMessage ChangeEventMessage { get; private set; }
		
    /// <summary>
    /// The id of the global craft queue we're storing from.
    /// </summary>
		[ProtoMember(2)]
		public int craftQueueId = 0;
		
		/// <summary>
		/// The id of the craft that's being stored.
		/// </summary>
		[ProtoMember(3)]
		public int craftId = 0;
		
		/// <summary>
		/// The id of the item which is produced by the craft.
		/// </summary>
		[ProtoMember(4)]
		public int productItemId = 0;
		
		/// <summary>
		/// The quantity of the produced item
		/// </summary>
		[ProtoMember(5)]
    public int productItemQuantity = 0;
		
		/// <summary>
		/// Parameterless constructor for protobuf deserialization; it leaves ChangeEventMessage
		/// unset.
		/// </summary>
		public StoreGlobalCraftChangeEventMessage()
		{
		}

    /// <summary>
    /// Creates a message that stores the specified craft
    /// from the global craft queue referenced.
    /// </summary>
		/// <param name="craftQueueId">Craft queue identifier.</param>
    /// <param name="craftId">Craft identifier of the stored craft.</param>
    /// <param name="productItemId">Product item identifier.</param>
    /// <param name="productItemQuantity">Product item quantity.</param>
		public StoreGlobalCraftChangeEventMessage(int craftQueueId,
		                                          int craftId, int productItemId, int productItemQuantity) : this()
		{
		  // StoreGlobalCraft never sets a time on this ChangeEventMessage, unlike the enqueue and
		  // fertilize events.
		  this.ChangeEventMessage = new ChangeEventMessage();
		  this.craftQueueId = craftQueueId;
		  this.craftId = craftId;
		  this.productItemId = productItemId;
		  this.productItemQuantity = productItemQuantity;
		}
	}
}
