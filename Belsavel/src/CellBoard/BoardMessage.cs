/*
 * Holds one board's state as a protobuf-net contract: its server-space origin and size, a version,
 * the placed cells, per-user expansions and items, citizens, ground, walls and purchased item ids.
 * The origin and size fields are private. The Server properties return them raw, and Position
 * converts the origin to a client vector.
 */
using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;
using System.Collections.Generic;
using UnityEngine;
using Belsavel.Core;

namespace Belsavel.CellBoard
{
    [ProtoContract]
    [Serializable]
    public class BoardMessage : ProtobufMessage
    {
        [ProtoMember(1)]
        private int x;
        
        [ProtoMember(2)]
        private int z;

        [ProtoMember(3)]
        private int width;

        [ProtoMember(4)]
        private int height;

        [ProtoMember(5)] 
        public int boardVersion;

        /// <summary>
        /// Items are typed as object, so DynamicType makes protobuf-net record each element's
        /// concrete type. With OverwriteList, deserializing replaces any existing list instead of
        /// appending to it.
        /// </summary>
        [ProtoMember(6, OverwriteList = true, DynamicType = true)]
        public List<object> cells;

        [ProtoMember(7, OverwriteList = true)]
        public UserExpansionDictionaryMessage userExpansions;

        [ProtoMember(8)]
        public UserItemDictionaryMessage userItems;

        [ProtoMember(9, OverwriteList = true)]
        public CitizenMessage[] citizens;
        
        [ProtoMember(10)]
        public GroundMessage ground;

        [ProtoMember(11)]
        public WallFeatureMessage walls;
        
        [ProtoMember(12, OverwriteList = true)]
        public List<int> userPurchasedItems;

        //
        // accessors
        //

        public int ServerX
        {
            get
            {
                return x;
            }
        }

        public int ServerZ
        {
            get
            {
                return z;
            }
        }

        public Vector3 Position
        {
            get
            {
                // The conversion passes y as 0, so the board's position lies in the x/z plane.
                return CellBoardExtensions.ServerToClientVector(x, 0, z);
            }
        }

        public int ServerWidth
        {
            get
            {
                return width;
            }
        }

        public int ServerHeight
        {
            get
            {
                return height;
            }
        }
    }
}
