/*
 * Tracks a user's progress on one expansion: its maturity time and a state value read through the
 * UserExpansionState enum. An expansion is mature once matureTime is at or before TimeUtils.Now.
 * Fertilize sets matureTime to 0, so the expansion counts as mature at once.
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
    public class UserExpansionMessage : ProtobufMessage
    {
        [ProtoMember(1)]
        public int expansionId;
        [ProtoMember(2)]
        public long matureTime;
        [ProtoMember(3)]
        public int state;
        
        public UserExpansionMessage()
        {}

        public UserExpansionMessage(int _expansionId, long _matureTime)
        {
            expansionId = _expansionId;
            matureTime = _matureTime;
        }

        public bool IsMature
        {
            get { return matureTime <= TimeUtils.Now; }
        }

        public bool IsComplete
        {
            // The default state of 0 is Complete, so a record built by the two-argument
            // constructor becomes complete as soon as it matures.
            get { return (IsMature && ExpansionState == UserExpansionState.Complete); }
        }

        public UserExpansionState ExpansionState 
        {
            get { return (UserExpansionState)state; }
            set { state = (int)value;  }
        }

        public enum UserExpansionState
        {
            Complete = 0,
            NeedClick = 100
        }

        /// <summary>
        /// We can only fertilize if we are not mature yet
        /// </summary>
        public bool CanFertilize
        {
            // Once Fertilize has set matureTime to 0 this is false, so a second fertilize is
            // refused.
            get { return matureTime > 0 && !IsComplete; }
        }

        public void Fertilize()
        {
            matureTime = 0;
        }
    }
}
