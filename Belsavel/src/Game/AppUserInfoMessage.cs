using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;
using Belsavel.Core.GameContext;

namespace Belsavel.Game
{
	/// <summary>
	/// The user's info, their puzzle info and how often they declined to connect to Facebook.
	/// </summary>
	[ProtoContract()]
	[Serializable]
	public class AppUserInfoMessage : ProtobufMessage, IUserInfoMessage, IPuzzleUserInfoMessage
	{
		public AppUserInfoMessage()
		{
		}

		[ProtoMember(1)]	public UserInfoMessage userInfo;
		[ProtoMember(2)]	public PuzzleUserInfoMessage puzzleUserInfo;
		[ProtoMember(3)]	public int numberOfTimesDeclinedFBConnect;

		public UserInfoMessage UserInfo { get { return userInfo; } }
		public PuzzleUserInfoMessage PuzzleUserInfo { get { return puzzleUserInfo; } }
	}
}
