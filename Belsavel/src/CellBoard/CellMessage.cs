/*
 * Describes one placed board cell for protobuf-net: its id, server-space position and rotation,
 * state, timing, a packed flag word and item ids. Position and Rotation convert between the server
 * integers and Unity vectors or quaternions through CellBoardExtensions, and the Server properties
 * return the raw integers. The flag properties read and write single bits of flags. The building
 * helpers work out readiness from startTime and the constructable bit.
 */
using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;
using UnityEngine;
using Belsavel.Core;

namespace Belsavel.CellBoard
{
    [ProtoContract]
    [Serializable]
    public class CellMessage : ProtobufMessage, ICellMessage
    {
        /// <summary>
        /// Returns the instance itself, so code that holds an ICellMessage can reach the concrete
        /// fields.
        /// </summary>
        public CellMessage BaseCell { get { return this; } }

        [ProtoMember(1, IsRequired=true)]
        public ulong cellId;

        [ProtoMember(2)]
        [SerializeField]
        private int x;
                                    
        [ProtoMember(3)]
        [SerializeField]
        private int z;
                 
        [ProtoMember(4)]
        [SerializeField]
        private int rotation;
        
        [ProtoMember(5)]
        public int state;

        [ProtoMember(6)]
        public long startTime;

        [ProtoMember(7)]
        private int flags;

        [ProtoMember(8)]
        public int itemId;
        
        [ProtoMember(9)]
        public int secondaryItemId;

        [ProtoMember(10)]
        public int craftId;

        public Vector3 Position
        {
            get
            {
                return CellBoardExtensions.ServerToClientVector(x, 0, z);
            }
            set
            {
                // Converts to server space and rounds each axis to the nearest integer, so
                // fractional client positions lose precision and y is discarded.
                Vector3 serverVector = value.ClientToServerVector();
                x = Mathf.RoundToInt(serverVector.x);
                z = Mathf.RoundToInt(serverVector.z);
            }
        }

        public Quaternion Rotation
        {
            get
            {
                return CellBoardExtensions.ServerToClientRotation(rotation);
            }
            set
            {
                rotation = value.ClientToServerRotation();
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

        public int ServerRotation
        {
            get
            {
                return rotation;
            }
        }

        #region Flags
        public bool IsFertilized 
        {
            get { return flags.GetBitValueForFlag(2); }
            set { flags = flags.SetBitValueForFlag(2, value); }
        }

        public bool IsWatered 
        {
            get { return flags.GetBitValueForFlag(1); }
            set { flags = flags.SetBitValueForFlag(1, value); }
        }

        public bool IsConstructable
        {
            get { return flags.GetBitValueForFlag(256); }
            set { flags = flags.SetBitValueForFlag(256, value); }
        }

        public bool IsInPreparation
        {
            get { return flags.GetBitValueForFlag(512); }
            set { flags = flags.SetBitValueForFlag(512, value); }
        }

        /// <summary>
        /// Reads and writes bit 512, the same bit as IsInPreparation, so setting either property
        /// changes what both report.
        /// </summary>
        public bool IsLocked
        {
            get { return flags.GetBitValueForFlag(512); }
            set { flags = flags.SetBitValueForFlag(512, value); }
        }
        #endregion

        #region Buildings
        /// <summary>
        /// A cell is ready only when its timer has run out and the constructable bit is clear.
        /// </summary>
        public bool IsReady()
        {
            return (!IsBeingBuilt() && !IsUnderConstruction());
        }

        public bool IsBeingBuilt()
        {
            return (BuildingTimeLeft() > 0);
        }

        public long BuildingTimeLeft()
        {
            // Treats startTime as the moment building ends. With startTime 1000 and TimeUtils.Now
            // 940 this returns 60 and IsBeingBuilt is true; a startTime in the past gives a
            // negative value.
            return (startTime - TimeUtils.Now);
        }
        
        public bool IsUnderConstruction()
        {
            // This is just the IsConstructable flag (bit 256).
            return IsConstructable;
        }
        #endregion


    }
}
