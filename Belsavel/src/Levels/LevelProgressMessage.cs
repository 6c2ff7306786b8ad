/*
 * Records progress on one level as two protobuf fields, high score (tag 1) and star count (tag 2);
 * LevelProgress returns the instance itself.
 */
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Levels
{
    [System.Serializable]
    [ProtoContract]
	public class LevelProgressMessage : ProtobufMessage, ILevelProgressMessage
	{
        [ProtoMember(1)]
        public int highScore;
        [ProtoMember(2)]
        public int stars;

	    public LevelProgressMessage()
        {
        }

        public LevelProgressMessage LevelProgress {
            get {
                return this;
            }
        }
    }
}
