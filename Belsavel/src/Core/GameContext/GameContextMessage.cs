/*
 * Root protobuf message of the game context. Three properties write through setProperty, which
 * records each assigned name and value in DeserializedProperties and throws while the message is
 * frozen. The message is unfrozen just before protobuf deserialization, frozen right after it, and
 * unfrozen again only for the duration of Patch, so outside code cannot change those properties
 * once the message is decoded. DeserializedProperties thus lists the tracked properties set since
 * it was last reset or cleared.
 */
using Belsavel.Core.Protobuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;
using UnityEngine;

namespace Belsavel.Core.GameContext
{
    [Serializable, ProtoContract]
    public class GameContextMessage : ProtobufMessage
    {
        public GameContextMessage()
        {
            // A newly constructed message starts unfrozen, so the tracked setters work until it
            // has been deserialized.
            DeserializedProperties = new Dictionary<string, object>();
        }

        [SerializeField]
        private string _systemDataVersion;

        [ProtoMember(1, Name="systemDataVersion")]
        public string SystemDataVersion
        {
           get
           {
              return _systemDataVersion;
           }
           set
           {
              setProperty("SystemDataVersion", () => {_systemDataVersion = value;}, value);
           }
        }

        /// <summary>
        /// contentCdnVersion and cdnVersion are plain fields, so writing them is neither blocked
        /// nor recorded.
        /// </summary>
        [ProtoMember(2)]
        public string contentCdnVersion;

        [ProtoMember(3)]
        public string cdnVersion;

        [SerializeField]
        private uint _changeEventVersion;
        
        [ProtoMember(4, Name="changeEventVersion"), DefaultValue(0)]
        public uint ChangeEventVersion
        {
           get
           {
              return _changeEventVersion;
           }
           set
           {
              setProperty("ChangeEventVersion", () => {_changeEventVersion = value;}, value);
           }
        }

        [SerializeField]
        private string _systemDataPatchId;
        
        [ProtoMember(13, Name="systemDataPatchId")]
        public string SystemDataPatchId
        {
           get
           {
              return _systemDataPatchId;
           }
           set
           {
              setProperty("SystemDataPatchId", () => {_systemDataPatchId = value;}, value);
           }
        }

        public Dictionary<string, object> DeserializedProperties
        {
            get;
            private set;
        }
        
        private bool _frozen;
        /// <summary>
        /// Throws before running the setter when frozen, so a rejected write leaves both the field
        /// and the dictionary unchanged; otherwise it assigns the field and passes the name and
        /// value to Update.
        /// </summary>
        private void setProperty(string propertyName, Action setter, object value)
        {
            if(_frozen)
            {
                throw new InvalidOperationException("External modification of GameContext is not allowed.");
            }
            setter();
            DeserializedProperties.Update(propertyName, value);
        }
        
        [ProtoBeforeDeserialization]
        void BeforeDeserialization()
        {
            // Each deserialization starts with a new, empty dictionary, so it lists only the
            // tracked properties whose setters run during that pass; unfreezing lets those setters
            // run.
            DeserializedProperties = new Dictionary<string, object>();
            _frozen = false;
        }
        
        [ProtoAfterDeserialization]
        void AfterDeserialization()
        {
            _frozen = true;
        }
        
        protected override void Patch(ProtobufMessage patchMessage)
        {
            // Any tracked setter that base.Patch calls is accepted and added to the current
            // dictionary, which is not reset here, before the message is frozen again.
            _frozen = false;
            base.Patch (patchMessage);
            _frozen = true;
        }
        
        /// <summary>
        /// Empties the existing dictionary rather than replacing it, so anyone holding a reference
        /// to it sees the change.
        /// </summary>
        public void ClearDeserializedProperties() {
            DeserializedProperties.Clear();
        }
    };
}
