/*
 * Holds a rate-the-game notice as a protobuf message: the shared notice data plus texts, image
 * names and a link. The two properties let generic notice code read that shared data and the class
 * name of the controller that shows it.
 */
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.DisplayNotice
{
    [System.Serializable, ProtoContract]
    public class RateThisGameNoticeMessage : ProtobufMessage, INoticeMessage
    {
        /// <summary>
        /// Protobuf identifies each field on the wire by these tag numbers, so changing one makes
        /// earlier encoded data read differently.
        /// </summary>
        [ProtoMember(1)]
        public DisplayNoticeMessage displayNotice;
        [ProtoMember(2)]
        public string headerText;
        [ProtoMember(3)]
        public string text;
        [ProtoMember(4)]
        public string buttonText;
        [ProtoMember(5)]
        public string image;
        [ProtoMember(6)]
        public string buttonImage;
        [ProtoMember(7)]
        public string backgroundImage;
        [ProtoMember(8)]
        public string url;

        public DisplayNoticeMessage DisplayNotice { get { return displayNotice;  } }
        /// <summary>
        /// Matches the namespace and name of RateThisGameNoticeViewController below.
        /// </summary>
        public string ControllerNamespaceAndClassName { get { return "Belsavel.DisplayNotice.RateThisGameNoticeViewController"; } }

    }
}
