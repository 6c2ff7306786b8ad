/*
 * Change event asking to place a wall tile at integer coordinates with a given WallOrientation. It
 * carries a required ChangeEventMessage header that the value constructor creates.
 */
using ProtoBuf;
using Belsavel.CellBoard;

namespace Belsavel.Game.ChangeEvents
{
    [ProtoContract]
    public class PlaceWallTileChangeEventMessage
    : Belsavel.Core.Protobuf.ProtobufMessage
    , Belsavel.Core.ChangeEvents.IChangeEvent
    , Belsavel.Core.ISerializableByteArray
    {
        [ProtoMember(1, IsRequired = true)]
        public Belsavel.Core.ChangeEvents.ChangeEventMessage ChangeEventMessage { get; set; }

        [ProtoMember(2)]
        public int tileId;
        [ProtoMember(3), Belsavel.Core.S8ServerDefaultValue(0)]
        public int x;
        [ProtoMember(4), Belsavel.Core.S8ServerDefaultValue(0)]
        public int z;
        [ProtoMember(5)]
        public WallOrientation orientation;


        public PlaceWallTileChangeEventMessage()
        {}

        public PlaceWallTileChangeEventMessage(int tileId, UnityEngine.Vector3 position, WallOrientation orientation)
        : this()
        {
            this.tileId = tileId;
            // The axes are crossed: x takes the position's z and z takes its x, each truncated
            // toward zero, so (2.9, 0, 5.1) gives x 5 and z 2.
            x = (int)position.z;
            z = (int)position.x;
            this.orientation = orientation;
            ChangeEventMessage = new Belsavel.Core.ChangeEvents.ChangeEventMessage();
        }
    }
}
