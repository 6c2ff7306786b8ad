/*
 * Protobuf description of a placeable board item: footprint, categories, prices, parts, reward,
 * bit flags and optional storage. Size converts the server width and height into client grid
 * units. The flag properties read and write single bits through BitManipulationUtils, and the
 * category checks compare against the nested Category codes. GetCurrencyType and GetCurrencyCost
 * share one rule: a positive favorCost prices the item in favor points, otherwise it is priced in
 * cash.
 */
using System;
using ProtoBuf;
using Belsavel.Core;
using Belsavel.Core.Protobuf;
using Belsavel.CellBoard;
using Belsavel.Currency;
using UnityEngine;

namespace Belsavel.Items
{
	[Serializable, ProtoContract]
	public class CellBoardItemMessage: ProtobufMessage, ICurrencyPurchasable
	{
		[ProtoMember(1)] public int category;
		[ProtoMember(2)] public int subCategory;
		[ProtoMember(3)] public int width;
		[ProtoMember(4)] public int height;
		[ProtoMember(5)] public string[] behaviours;
		[ProtoMember(6)] public int maturity;
		[ProtoMember(7)] public int minLevel;
		[ProtoMember(8)] public int income;
		[ProtoMember(9)] public int sellingPrice;
		[ProtoMember(10)] public string thumbnail;
		[ProtoMember(11)] public int cost;
		[ProtoMember(12)] public int favorCost;
		[ProtoMember(13, Name="parts")] private ItemPartMessage[] _parts;
		[ProtoMember(14)] public int requirementItemId;
		[ProtoMember(15)] public int group;
		[ProtoMember(16)] public int subgroup;
		[ProtoMember(17)] public RewardItemMessage rewardItem;
		[ProtoMember(18)] private int flags;
		[ProtoMember(19)] public int buildMaturity;			// What was it's first component's maturity? Let us buy/sell/move before whole thing complete.
		[ProtoMember(20)] public int presaleCost;			// Cost of the item was this not on sale.
		[ProtoMember(21)] public string prefabName;
		[ProtoMember(22)] public int buildFertilizeCost;	// How many fertilizes to make this item begin.
		[ProtoMember(23)] public int maxAllowed;			// Only useful for rare items.
		[ProtoMember(24)] public int storageType;			// If currency storage, which currency type?
		[ProtoMember(25)] public string interactiveThumbnail;
		[ProtoMember(26, Name="entities")] private EntityMessage[] _entities;
		[ProtoMember(10000)] public StorageItemMessage storage;

		/// <summary>
		/// Lazily replaces a missing array with an empty one, so callers can iterate without a null
		/// check; Entities follows the same rule.
		/// </summary>
		public ItemPartMessage[] Parts { get {
			if( _parts == null ) {
				_parts = new ItemPartMessage[]{};
			}
				return _parts;
			} }
		
		public EntityMessage[] Entities { get {
			if( _entities == null ) {
				_entities = new EntityMessage[]{};
			}
				return _entities;
			} }

		public IntVector2 Size
		{
			get
			{
				// Width goes into x and height into z before conversion. The converted x and z are
				// then rounded to the nearest int.
				Vector3 size = CellBoardExtensions.ServerToClientVector( new Vector3((float)width, 0.0f, (float)height) );
				int x = Mathf.RoundToInt(size.x);
				int y = Mathf.RoundToInt(size.z);
				return new IntVector2(x,y);
			}
		}

		/// <summary>
		/// Flags are bit masks in one int (ItemFlags), each selecting a separate bit.
		/// </summary>
		public bool IsLoot { get { return BitManipulationUtils.GetBitValueForFlag( flags, ItemFlags.FLAG_LOOT ); } set { flags = BitManipulationUtils.SetBitValueForFlag( flags, ItemFlags.FLAG_LOOT, value ); } }
		public bool IsStorable { get { return BitManipulationUtils.GetBitValueForFlag( flags, ItemFlags.FLAG_STORABLE ); } set { flags = BitManipulationUtils.SetBitValueForFlag( flags, ItemFlags.FLAG_STORABLE, value ); } }
		public bool IsNonSellable { get { return BitManipulationUtils.GetBitValueForFlag( flags, ItemFlags.FLAG_NONSELLABLE ); } set { flags = BitManipulationUtils.SetBitValueForFlag( flags, ItemFlags.FLAG_NONSELLABLE, value ); } }
		/// <summary>
		/// A presaleCost of zero means no presale price was set. For example, cost 80 with
		/// presaleCost 100 is on sale, while presaleCost 80 or 0 is not.
		/// </summary>
		public bool IsOnSale { get { return presaleCost != 0 && presaleCost != cost; } }
		public bool IsStorage { get { return storage != null; } }
		public bool IsOnBoardItem { get { return false; } }

		public bool IsGround { get { return category == (int)Category.Ground; } }
		public bool IsWall { get { return category == (int)Category.Wall; } }
		/// <summary>
		/// A door is a wall decoration with subcategory Door, so IsWallDeco is also true for every
		/// door.
		/// </summary>
		public bool IsDoor { get { return category == (int)Category.WallDeco && subCategory == (int)Subcategory.Door; } }
		public bool IsWallDeco { get { return category == (int)Category.WallDeco; } }

		public int getTileCount()
		{
			// Measures width and height in units of 120 and rounds the area up. For example, 180
			// by 180 gives 1.5 × 1.5 = 2.25, which becomes 3 tiles.
			return Mathf.CeilToInt( (width/120f) * (height/120f) );
		}

		/// <summary>
		/// A positive favorCost wins even when cost is also set, and zero or negative falls back to
		/// cash.
		/// </summary>
		public CurrencyManager.CurrencyType GetCurrencyType()
		{
			if (favorCost > 0)
			{
				return CurrencyManager.CurrencyType.FAVORPOINTS;
			}
			return CurrencyManager.CurrencyType.CASH;
		}

		/// <summary>
		/// Matches GetCurrencyType, so for example favorCost 5 with cost 300 returns 5.
		/// </summary>
		public int GetCurrencyCost()
		{
			if (favorCost > 0)
			{
				return favorCost;
			}
			return cost;
		}

		/// <summary>
		/// Integer category codes as stored in the category field.
		/// </summary>
		enum Category
		{
			Featured		= 0,
			Appliances		= 20,
			Counters		= 30,
			Tables			= 40,
			Chair			= 50,
			GroundDeco		= 60,
			WallDeco		= 70,
			Ground			= 80,
			Wall			= 90,
		}

		enum Subcategory
		{
			Door = 2,
		}
	}
}
