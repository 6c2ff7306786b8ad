/*
 * Records how many of one item a user holds and the name of whoever last gifted it. Neither
 * constructor sets lastGiftedName, so it stays null.
 */
using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;
using UnityEngine;

namespace Belsavel.CellBoard
{
    [ProtoContract]
    [Serializable]
    public class UserItemMessage : ProtobufMessage
    {
        [ProtoMember(1)]
        public int itemId;

        [ProtoMember(2)]
        public int count;

        [ProtoMember(3)]
        public string lastGiftedName;
        
        public UserItemMessage()
        {}

        public UserItemMessage(int itemId, int count)
        {
            this.itemId = itemId;
            this.count = count;
        }
    }
}
