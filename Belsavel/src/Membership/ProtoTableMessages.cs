// Message types that only the protobuf type model (BradeVexbufTypeModel) names; fields are
// those its Write/Read bodies show, and none where it holds no body.
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Membership
{
	[Serializable, ProtoContract]
	public class MembershipPackageListMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class MembershipPackageMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class UserMembershipListMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class UserMembershipMessage : ProtobufMessage
	{
	}
}
