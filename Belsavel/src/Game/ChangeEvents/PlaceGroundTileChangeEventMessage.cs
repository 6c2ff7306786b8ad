/*
 * Change event asking to place a ground tile at integer x/z coordinates. Both value constructors
 * create its required ChangeEventMessage header, while the parameterless constructor leaves it
 * null for the serializer to fill.
 */
using ProtoBuf;
using Belsavel.Core;

namespace Belsavel.Game.ChangeEvents
{
    [ProtoContract]
    public class PlaceGroundTileChangeEventMessage
    : Belsavel.Core.Protobuf.ProtobufMessage
    , Belsavel.Core.ChangeEvents.IChangeEvent
    , Belsavel.Core.ISerializableByteArray
    {
        [ProtoMember(1, IsRequired = true)]
        public Belsavel.Core.ChangeEvents.ChangeEventMessage ChangeEventMessage { get; set; }

        [ProtoMember(2)]
        public int tileId;
        [ProtoMember(3), S8ServerDefaultValue(0)]
        public int x;
        [ProtoMember(4), S8ServerDefaultValue(0)]
        public int z;


        public PlaceGroundTileChangeEventMessage()
        {}

        public PlaceGroundTileChangeEventMessage(int tileId, UnityEngine.Vector3 position)
        : this()
        {
            this.tileId = tileId;
            // The cast truncates toward zero, so 3.7 becomes 3 and -0.5 becomes 0. The y value is
            // ignored, and the position is used as given with no client-to-server conversion.
            x = (int)position.x;
            z = (int)position.z;
            ChangeEventMessage = new Belsavel.Core.ChangeEvents.ChangeEventMessage();
        }

        public PlaceGroundTileChangeEventMessage(int tileId, int x, int z)
        {
            this.tileId = tileId;
            this.x = x;
            this.z = z;
            ChangeEventMessage = new Belsavel.Core.ChangeEvents.ChangeEventMessage();
        }

    }
}
