/*
 * Protobuf contracts for the server's store product list. It holds a flat array of products and a
 * per-type map from product id to base product id. StoreProductManager reads the array to drive
 * store requests, and reads the map for its type and base id lookups.
 */
using Belsavel.Core.Protobuf;
using System;
using ProtoBuf;

namespace Belsavel.Shop
{
    [Serializable]
    [ProtoContract]
    public class StoreProductListMessage : ProtobufMessage
    {
        /// <summary>
        /// OverwriteList makes a merged message replace the array instead of appending to it.
        /// </summary>
        [ProtoMember(1, OverwriteList=true)]
        public StoreProductMessage[] products;

        /// <summary>
        /// Keyed by StoreProductType's integer value; each value maps product ids to base product
        /// ids.
        /// </summary>
        [ProtoMember(2)]
        public StoreProductTypeToMapMessage productsByType;
    }

    [Serializable]
    [ProtoContract]
    public class StoreProductMessage : ProtobufMessage
    {
        [ProtoMember(1)]
        public string productId;

        [ProtoMember(2)]
        public int productType;

        [ProtoMember(3)]
        public int amount;

        [ProtoMember(4)]
        public int priceTier;

        [ProtoMember(5)]
        public int costPriceTier;

        [ProtoMember(6)]
        public int discount;

        [ProtoMember(7)]
        public int flags;

        [ProtoMember(8)]
        public string displayName;

        [ProtoMember(9)]
        public string productImage;

        /// <summary>
        /// Any positive discount counts as a sale, and HasProductsOnSale is built from it.
        /// </summary>
        public bool IsDiscounted
        {
            get { return discount > 0; }
        }
    }

    [Serializable]
    [ProtoContractTemplate]
    public class StoreProductTypeToMapMessage : ProtobufDictionary<int, StringToStringDictionaryMessage>
    {}
}
