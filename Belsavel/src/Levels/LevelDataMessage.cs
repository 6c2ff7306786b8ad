/*
 * Carries one level's protobuf fields: id, child and parent level ids, energy cost, region and
 * page, numbered 1 to 6 in declaration order. The copy constructor gives the copy its own child
 * and parent lists, so adding or removing ids on one instance leaves the other unchanged.
 * LevelData returns the instance itself.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Levels
{
    [System.Serializable]
    [ProtoContract]
	public class LevelDataMessage : ProtobufMessage, ILevelDataMessage
    {
        [ProtoMember(1)]
        public int levelId;

        [ProtoMember(2)]
	    public System.Collections.Generic.List<int> childIds;

        [ProtoMember(3)]
	    public System.Collections.Generic.List<int> parentIds;

        [ProtoMember(4)]
        public int energyCost;
        
        [ProtoMember(5)]
        public int regionId;

        [ProtoMember(6)]
        public int pageId;

	    public LevelDataMessage()
        {
        }

        public LevelDataMessage(LevelDataMessage other)
        {
            levelId = other.levelId;
            childIds = new List<int>(other.childIds);
            parentIds = new List<int>(other.parentIds);
            energyCost = other.energyCost;
            regionId = other.regionId;
            pageId = other.pageId;
        }

        public LevelDataMessage LevelData {
            get {
                return this;
            }
        }
    }
}
