/*
 * Carries the step a user reached in a tutorial as a change event: field 1 is the required
 * change-event envelope, and fields 2 and 3 are the tutorial and step ids.
 */
using ProtoBuf;
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;

namespace Belsavel.Tutorials
{
	/// <summary>
	/// Sent when the user reaches a step of a tutorial.
	/// </summary>
	[ProtoContract]
	public class TutorialProgressUpdatedChangeEventMessage : ProtobufMessage, IChangeEvent, ISerializableByteArray
	{
		[ProtoMember(1, IsRequired=true, Name="changeEventMessage")]
		public ChangeEventMessage ChangeEventMessage { get; private set; }

		[ProtoMember(2)]
		public int tutorialId;

		[ProtoMember(3)]
		public int stepId;

		/// <summary>
		/// Leaves ChangeEventMessage null; only the two-id constructor creates one.
		/// </summary>
		public TutorialProgressUpdatedChangeEventMessage () : base ()
		{
		}

		public TutorialProgressUpdatedChangeEventMessage (int tutorialId, int stepId) : this ()
		{
			ChangeEventMessage = new ChangeEventMessage();
			this.tutorialId = tutorialId;
			this.stepId = stepId;
		}
	}
}
