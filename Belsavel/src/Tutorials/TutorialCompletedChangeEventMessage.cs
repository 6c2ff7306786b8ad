/*
 * Carries a completed tutorial's id as a change event: field 1 is the required change-event
 * envelope, and field 2 is the tutorial id.
 */
using ProtoBuf;
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;

namespace Belsavel.Tutorials
{
	/// <summary>
	/// Sent when the user completes a tutorial.
	/// </summary>
	[ProtoContract]
	public class TutorialCompletedChangeEventMessage : ProtobufMessage, IChangeEvent, ISerializableByteArray
	{
		[ProtoMember(1, IsRequired=true, Name="changeEventMessage")]
		public ChangeEventMessage ChangeEventMessage { get; private set; }

		[ProtoMember(2)]
		public int tutorialId;

		/// <summary>
		/// Leaves ChangeEventMessage null; only the tutorialId constructor creates one.
		/// </summary>
		public TutorialCompletedChangeEventMessage () : base ()
		{
		}

		public TutorialCompletedChangeEventMessage (int tutorialId) : this ()
		{
			ChangeEventMessage = new ChangeEventMessage();
			this.tutorialId = tutorialId;
		}
	}
}
