using System;
using Belsavel.Core.Protobuf;

namespace Belsavel.Crafting
{
	/// <summary>
	/// Keys are craft ids; values are untyped and cast to ICraftMessage by CraftList.
	/// </summary>
	[Serializable, ProtoContractTemplate(true)]
	public class CraftDictionaryMessage : ProtobufDictionary<int, object>
	{
	}
}
