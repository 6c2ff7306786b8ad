/*
 * Carries a skipped tutorial's id as a change event, with the required change-event envelope as
 * field 1 and the id as field 2.
 */
using ProtoBuf;
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;

namespace Belsavel.Tutorials
{
	/// <summary>
	/// Sent when the user skips a tutorial.
	/// </summary>
	[ProtoContract]
	public class TutorialSkippedChangeEventMessage : ProtobufMessage, IChangeEvent, ISerializableByteArray
	{
		[ProtoMember(1, IsRequired=true, Name="changeEventMessage")]
		public ChangeEventMessage ChangeEventMessage { get; private set; }

		[ProtoMember(2)]
		public int tutorialId;

		/// <summary>
		/// Leaves ChangeEventMessage null; only the tutorialId constructor fills it.
		/// </summary>
		public TutorialSkippedChangeEventMessage () : base ()
		{
		}

		public TutorialSkippedChangeEventMessage (int tutorialId) : this ()
		{
			ChangeEventMessage = new ChangeEventMessage();
			this.tutorialId = tutorialId;
		}
	}
}
