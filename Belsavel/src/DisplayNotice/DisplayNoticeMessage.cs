/*
 * Protobuf contracts for server-sent notices. DisplayNoticesMessage carries a mixed list of notice
 * messages. Each kind implements INoticeMessage, exposing its shared DisplayNoticeMessage part and
 * the full name of the view controller class that NoticeManager should create for it.
 */
using ProtoBuf;
using Belsavel.Core.Protobuf;
using System;
using System.Collections.Generic;

namespace Belsavel.DisplayNotice
{
    [ProtoContract]
    public class DisplayNoticesMessage : ProtobufMessage
    {
        /// <summary>
        /// DynamicType stores each element's type with it, so the list can hold different notice
        /// message classes and be read back as those classes.
        /// </summary>
        [ProtoMember(1, OverwriteList = true, DynamicType = true)]
        public List<object> displayNotices;
    }
    
    /// <summary>
    /// The common notice part, also used on its own. It returns itself as its DisplayNotice and
    /// names no controller, so NoticeManager cannot build a view for a plain notice of this kind.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class DisplayNoticeMessage : ProtobufMessage, INoticeMessage
    {
        [ProtoMember(1)]
        public string requiredVC;

        [ProtoMember(2)]
        public string action;

        [ProtoMember(3)]
        public string icon;

        [ProtoMember(4)]
        public int flags;

        #region INoticeMessage implementation
        
        public DisplayNoticeMessage DisplayNotice
        {
            get { return this; }
        }

        public string ControllerNamespaceAndClassName
        {
            get { return null; }
        }

        #endregion

    }

    [Serializable]
    [ProtoContract]
    public class FBLoginNoticeMessage : ProtobufMessage, INoticeMessage
    {
        [ProtoMember(1)]
        public DisplayNoticeMessage displayNotice;

        #region INoticeMessage implementation
        
        public DisplayNoticeMessage DisplayNotice
        {
            get { return displayNotice; }
        }

        public string ControllerNamespaceAndClassName
        {
            // Namespace-qualified class name given to Type.GetType by NoticeManager; renaming or
            // moving that class requires changing this string.
            get { return "Belsavel.Game.FBLoginViewController"; }
        }

        #endregion
    }

    /// <summary>
    /// A notice with its own dialog content. Each optional text or image field left empty keeps the
    /// dialog's default.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class MandatoryNoticeMessage : ProtobufMessage, INoticeMessage
    {
        [ProtoMember(1)]
        public DisplayNoticeMessage displayNotice;

        [ProtoMember(2)]
        public string url;

        [ProtoMember(3)]
        public string html;

        [ProtoMember(4)]
        public string text;

        [ProtoMember(5)]
        public string buttonImage;

        [ProtoMember(6)]
        public string buttonText;

        [ProtoMember(7)]
        public string backgroundImage;

        [ProtoMember(8)]
        public string headerImage;

        [ProtoMember(9)]
        public string headerText;

        #region INoticeMessage implementation
        
        public DisplayNoticeMessage DisplayNotice
        {
            get { return displayNotice; }
        }

        public string ControllerNamespaceAndClassName
        {
            get { return "Belsavel.DisplayNotice.MandatoryNoticeViewController"; }
        }

        #endregion
    }
}
