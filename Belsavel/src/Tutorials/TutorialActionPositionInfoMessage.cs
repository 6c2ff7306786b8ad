/*
 * Protobuf contract for placing a tutorial action: a distance, direction and anchor, plus a
 * position and rotation stored as six private floats and read back as Vector3 values.
 */
using System;
using UnityEngine;
using ProtoBuf;
using Belsavel.Core;
using Belsavel.Core.Protobuf;

namespace Belsavel.Tutorials
{
    [Serializable]
    [ProtoContract]
    public class TutorialActionPositionInfoMessage : ProtobufMessage
    {
        [ProtoMember(1)]
        public float distance;
        /// <summary>
        /// These are private but still serialized, because ProtoMember works on private fields;
        /// they are read only through Position and Rotation.
        /// </summary>
        [ProtoMember(2)]
        private float xPosition;
        [ProtoMember(3)]
        private float yPosition;
        [ProtoMember(4)]
        private float zPosition;
        [ProtoMember(5)]
        private float xRotation;
        [ProtoMember(6)]
        private float yRotation;
        [ProtoMember(7)]
        private float zRotation;
        [ProtoMember(8)]
        public Direction direction;
        [ProtoMember(9)]
        public Anchor anchor;

        public TutorialActionPositionInfoMessage() {}

        public Vector3 Position
        {
            get
            {
                // Builds a new Vector3 struct on each read, so changing the result leaves the
                // message unchanged.
                return new Vector3(xPosition, yPosition, zPosition);
            }
        }

        public Vector3 Rotation
        {
            get
            {
                return new Vector3(xRotation, yRotation, zRotation);
            }
        }
    }
}
