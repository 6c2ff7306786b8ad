/*
 * Change event for moving a wall decoration from one grid point and orientation to another. It
 * owns its ChangeEventMessage, created in the parameterless constructor so every instance has one
 * for version stamping.
 */
using Belsavel.CellBoard;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Core.ChangeEvents
{
    [ProtoContract]
    public class MoveWallDecoChangeEventMessage : ProtobufMessage, IChangeEvent
    {
        public MoveWallDecoChangeEventMessage()
        {
            this.ChangeEventMessage = new ChangeEventMessage();
		}

        public MoveWallDecoChangeEventMessage(IntVector2 point, IntVector2 newPoint, int itemId, WallOrientation orientation, WallOrientation newOrientation) : this()
        {
	      	// IntVector2's y component holds the board's z coordinate, so point.y and newPoint.y
	      	// fill z and newZ.
	      	this.x = point.x;
            this.z = point.y;
            this.newX = newPoint.x;
            this.newZ = newPoint.y;
            this.itemId = itemId;
            this.orientation = orientation;
            this.newOrientation = newOrientation;
        }

        [ProtoMember(1, IsRequired = true)]
        public ChangeEventMessage ChangeEventMessage
        {
            get;
            set;
        }

        [S8ServerDefaultValue(0), ProtoMember(2)]
        public int x;

        [S8ServerDefaultValue(0), ProtoMember(3)]
        public int z;

        [S8ServerDefaultValue(0), ProtoMember(4)]
        public int newX;

        [S8ServerDefaultValue(0), ProtoMember(5)]
        public int newZ;

        [S8ServerDefaultValue(0), ProtoMember(6)]
        public int itemId;

        /// <summary>
        /// The orientation fields, unlike the coordinates, have no S8ServerDefaultValue attribute.
        /// </summary>
        [ProtoMember(7)]
        public WallOrientation orientation;

        [ProtoMember(8)]
        public WallOrientation newOrientation;
    }
}
