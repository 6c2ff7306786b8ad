using System;
using Belsavel.Core.Protobuf;

namespace Belsavel.Tutorials
{
	/// <summary>
	/// The user's tutorial progress, keyed by tutorial id.
	/// </summary>
	[Serializable]
	[ProtoContractTemplate]
	public class UserTutorialProgressDictionaryMessage : ProtobufDictionary<int, UserTutorialProgressMessage>
	{

	}
}
