/*
 * Protobuf market category slot data: a dictionary keyed by int whose values are held as plain
 * objects, and slot messages giving a name, an image, category ids and category and subcategory
 * pairs.
 */
using Belsavel.Core.Protobuf;
using System;
using ProtoBuf;


namespace Belsavel.Market
{
[Serializable]
[ProtoContractTemplate(true)]
public class CategorySlotDictionaryMessage : ProtobufDictionary<int, object>
{
}

[Serializable]
[ProtoContract]
public class CategorySlotMessage : ProtobufMessage
{
	/// <summary>
	/// Category ids shown in this slot.
	/// </summary>
	[ProtoMember(1)]
	public int[] category;
	[ProtoMember(2)]
	public string name;
	[ProtoMember(3)]
	public string image;
	[ProtoMember(4)]
	public CategorySubcategoryPairMessage[] categorySubcategoryPairs;
}

[Serializable]
[ProtoContract]
public class CategorySubcategoryPairMessage : ProtobufMessage
{
	[ProtoMember(1)]
	public int category;
	[ProtoMember(2)]
	public int subcategory;

	public CategorySubcategoryPairMessage()
	{
	}

	/// <summary>
	/// Sets both fields in one step; the parameterless constructor leaves both at zero.
	/// </summary>
	public CategorySubcategoryPairMessage(int inCategory, int inSubcategory)
	{
		category = inCategory;
		subcategory = inSubcategory;
	}
}
}
