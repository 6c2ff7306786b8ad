/*
 * Plain protobuf-net record of one citizen: a numeric id, an item id and a display name, with no
 * behavior.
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
    public class CitizenMessage : ProtobufMessage
    {
        [ProtoMember(1)]
        public int id;

        [ProtoMember(2)]
        public int itemId;

        [ProtoMember(3)]
        public string name;
    }
}
