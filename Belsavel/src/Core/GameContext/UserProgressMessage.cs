/*
 * Protobuf message with no fields; UserInfoMessage holds it as progress.
 */
using Belsavel.Core.Protobuf;
using System;
using ProtoBuf;

namespace Belsavel.Core.GameContext
{
  [Serializable]
  [ProtoContract]
  public class UserProgressMessage : ProtobufMessage
  {
  }
}
