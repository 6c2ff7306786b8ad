// Message types that only the protobuf type model (BradeVexbufTypeModel) names; fields are
// those its Write/Read bodies show, and none where it holds no body.
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.SocialSignOn
{
	/// <summary>
	/// With no ProtoMember fields, Serialize writes an empty body for each of these types, and
	/// Patch finds no members in the type model, so ApplyPatch leaves the target unchanged.
	/// </summary>
	[Serializable, ProtoContract]
	public class FacebookSignInParametersMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class SocialLoginMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class SocialNetworkSignInParametersMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class SocialSignInMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class SocialSignInResponseMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class SocialSignOutAttemptRequestMessage : ProtobufMessage
	{
	}

	/// <summary>
	/// Deserialize still rewinds the stream and runs the type model over the bytes, but fields in
	/// them have no member to land in, so the instance stays as constructed.
	/// </summary>
	[Serializable, ProtoContract]
	public class SocialSignOutAttemptResponseMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class SocialSignOutMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class SocialSignOutResponseMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class SocialUserProfileRequestMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class SocialUserProfileResponseMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class UpdateSocialProfileMessage : ProtobufMessage
	{
	}
}
