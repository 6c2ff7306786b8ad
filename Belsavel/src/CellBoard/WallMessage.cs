/*
 * Describes one wall segment: its item, its server-space entrance point, a rotation and an
 * optional decoration. The constructor works out the rotation from the coordinates. Position and
 * the Server properties return the stored coordinates, converted or raw.
 */
using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;
using UnityEngine;
using Belsavel.CellBoard;

namespace Belsavel.CellBoard
{
    [ProtoContract]
    [Serializable]
    public class WallMessage : Belsavel.Core.Protobuf.ProtobufMessage
    {
        [ProtoMember(1)]
        public int itemId;

        /// <summary>
        /// x,y are world coordinates for the entrance of the wall
        /// </summary>
        [ProtoMember(2)]
        private int x;

        [ProtoMember(3)]
        private int z;

        [ProtoMember(4)]
        public int rotation;

        [ProtoMember(5)]
        public WallDecorationMessage decoration;

        public WallMessage()
        {
        }

        public WallMessage(int itemId, int x, int z, int rotation = 0)
        {
            this.itemId = itemId;
            this.x = x;
            this.z = z;

            // The rotation comes from the coordinates, not the argument: (10,4) gives 90 and
            // (4,10) gives 0. The rotation parameter is used only when x equals z.
            if (this.x > this.z)
            {
                this.rotation = 90;
            }
            else if (this.x < this.z)
            {
                this.rotation = 0;
            }
            else
            {
                this.rotation = rotation;
            }

            // A new wall starts without a decoration.
            this.decoration = null;
        }

        public Vector3 Position
        {
            get
            {
                return CellBoardExtensions.ServerToClientVector(x, 0, z);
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
    }
}
