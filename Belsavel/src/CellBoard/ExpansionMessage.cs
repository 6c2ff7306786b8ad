/*
 * Holds the static layout and pricing data for one expansion, serialized with protobuf-net. The
 * origin stays private in server units. Position, Center and BoundingRect convert the origin and
 * size to client space through CellBoardExtensions. Three bits of flags are exposed as read-only
 * booleans.
 */
using System;
using ProtoBuf;
using UnityEngine;
using Belsavel.Core;

namespace Belsavel.CellBoard
{
    [ProtoContract]
    [Serializable]
    public class ExpansionMessage : Belsavel.Core.Protobuf.ProtobufMessage, IExpansionMessage
    {
        public ExpansionMessage BaseExpansion { get { return this; } }

        [ProtoMember(1)]
        public int expansionId;

        [ProtoMember(2)]
        private int x;

        [ProtoMember(3)]
        private int z;

        [ProtoMember(4)]
        public int width;

        [ProtoMember(5)]
        public int height;

        [ProtoMember(6)]
        public int groupSize;

        [ProtoMember(7)]
        public int cost;

        [ProtoMember(8)]
        public int favorCost;

        [ProtoMember(9)]
        public int maturity;

        [ProtoMember(10)]
        public int fertilizeCost;

        [ProtoMember(11)]
        public int minLevel;

        [ProtoMember(12)]
        public int direction;

        [ProtoMember(13)]
        public int numPermits;

        [ProtoMember(14)]
        public int flags;

        //v2 fields
        [ProtoMember(15)]
        public int boardVersion;

        public Vector3 Position
        {
            get
            {
                return CellBoardExtensions.ServerToClientVector(x, 0, z);
            }
        }

        public Vector3 Center
        {
            get
            {
                // Halves width and height with integer division before converting, so a width of 5
                // gives an offset of 2 server units, not 2.5.
                Vector3 centerOffset = CellBoardExtensions.ServerToClientVector(width / 2, 0, height / 2);
                Vector3 position = Position;
                return position + centerOffset;
            }
        }

        public Rect BoundingRect
        {
            get
            {
                Vector3 dimensions = CellBoardExtensions.ServerToClientVector(width, 0, height);
                Vector3 position = Position;
                // Client x becomes Rect.x and client z becomes Rect.y, so the rectangle lies in
                // the ground plane.
                return new Rect(position.x, position.z, dimensions.x, dimensions.z);
            }
        }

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

        public bool IsDisabled
        {
            get
            {
                // Bits 1, 2 and 32 of flags back IsDisabled, IsLocked and NeverHasSign; none of
                // these properties has a setter.
                return flags.GetBitValueForFlag(1);
            }
        }

        public bool IsLocked
        {
            get
            {
                return flags.GetBitValueForFlag(2);
            }
        }

        public bool NeverHasSign
        {
            get
            {
                return flags.GetBitValueForFlag(32);
            }
        }

        public string ExpansionKey 
        {
            // Builds the key by appending the id, so id 7 gives "expansion7".
            get { return "expansion" + expansionId; }
        }
    }
}
