/*
 * Protobuf request messages that send a store purchase to the server for verification, one each
 * for Amazon, Apple and Google Play. Each reserves field 1 for the required RequestMessage header.
 * Only the Google Play message builds itself, from a GooglePurchase.
 */
using Belsavel.Core;
using Belsavel.Core.API;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Shop
{
    [ProtoContract]
    public class AmazonMarketTransactionMessage : ProtobufMessage, IAPIRequest, ISerializableByteArray
    {
        [ProtoMember(2)]
        public string userId;

        [ProtoMember(3)]
        public string token;

        [ProtoMember(4)]
        public string sku;

        [ProtoMember(1, Name = "requestMessage", IsRequired = true)]
        public RequestMessage RequestMessage { get; set; }
    }

    [ProtoContract]
    public class AppleStoreTransactionMessage : ProtobufMessage, IAPIRequest, ISerializableByteArray
    {
        [ProtoMember(2)]
        public string productIdentifier;

        [ProtoMember(3)]
        public string transactionIdentifier;

        [ProtoMember(4)]
        public string transactionReceipt;

        [ProtoMember(5)]
        public string status;

        [ProtoMember(6)]
        public int quantity;

        [ProtoMember(7)]
        public string localPrice;

        [ProtoMember(8)]
        public string currencyCode;

        [ProtoMember(1, Name = "requestMessage", IsRequired = true)]
        public RequestMessage RequestMessage { get; set; }
    }

    [ProtoContract]
    public class GooglePlayTransactionMessage : ProtobufMessage, IAPIRequest, ISerializableByteArray
    {
        [ProtoMember(2)]
        public string id;

        [ProtoMember(3)]
        public string data;

        [ProtoMember(4)]
        public string signature;

        /// <summary>
        /// Names the server method and fills two header fields with fixed values. It then copies
        /// the product id, the purchase's original JSON and its signature for checking on the
        /// server.
        /// </summary>
        public GooglePlayTransactionMessage(GooglePurchase googlePurchase)
        {
            RequestMessage = new RequestMessage("processProtobufAndroidMarketTransactions");
            RequestMessage.vsdrf = "patch2";
            RequestMessage.ct = "b";
            id = googlePurchase.productId;
            data = googlePurchase.originalJson;
            signature = googlePurchase.signature;
        }

        [ProtoMember(1, Name = "requestMessage", IsRequired = true)]
        public RequestMessage RequestMessage { get; set; }
    }
}
