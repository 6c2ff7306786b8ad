using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Tutorials
{
	/// <summary>
	/// A user's progress in one tutorial: the step reached and the state.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class UserTutorialProgressMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public int tutorialId;

		[ProtoMember(2)]
		public int stepId;

		[ProtoMember(3, Name="state")]
		public TutorialProgressState State { get; set; }

		public bool IsInProgress()
		{
			return State == TutorialProgressState.Started;
		}

		public bool IsCompletedOrSkipped()
		{
			return State == TutorialProgressState.Completed || State == TutorialProgressState.Skipped;
		}
	}
}
