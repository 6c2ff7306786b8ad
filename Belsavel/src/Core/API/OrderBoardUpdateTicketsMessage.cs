/*
 * Builds the API request for getOrderBoardTicketList. The constructor fills in a RequestMessage
 * with fixed fields and sets ct to "b" only for blocking requests.
 */
using Belsavel.Core;
using Belsavel.Core.API;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Core.API
{
    [ProtoContract]
    public class OrderBoardUpdateTicketsMessage : ProtobufMessage, IAPIRequest
    {
        public OrderBoardUpdateTicketsMessage(bool blocking)
        {
            RequestMessage = new RequestMessage("getOrderBoardTicketList");
            RequestMessage.vsdrf = "patch2";
            if (blocking)
            {
                RequestMessage.ct = "b";
            }
        }

        /// <summary>
        /// Marked required as field 1 under the name requestMessage, so it is written even when it
        /// holds default values.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"requestMessage")]
        public RequestMessage RequestMessage { get; set; }
    }
}
