using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;
using Belsavel.Currency;

namespace Belsavel.Crafting
{
	/// <summary>
	/// A craft: its build time in seconds, its full fertilize cost and its product, and what it
	/// takes to start: a level, a price and stored parts.
	/// </summary>
	[Serializable, ProtoContract]
	public class CraftMessage : ProtobufMessage, ICraftMessage, ICurrencyPurchasable
	{
		[ProtoMember(1)] public int craftId;
		[ProtoMember(2)] public string name;
		[ProtoMember(3)] public int maturity;
		[ProtoMember(4)] public int fertilizeCost;
		[ProtoMember(5)] public CraftProductMessage product;
		[ProtoMember(6)] public int minLevel;
		[ProtoMember(7)] public int cost;
		[ProtoMember(8)] public int favorCost;
		[ProtoMember(9, Name="parts")] private CraftPartMessage[] _parts;

		/// <summary>
		/// Never null; a craft without parts gives an empty array.
		/// </summary>
		public CraftPartMessage[] Parts { get { return _parts ?? new CraftPartMessage[0]; } }

		/// <summary>
		/// For example, craftId 7 gives "craft7".
		/// </summary>
		public string CraftKey { get { return "craft" + craftId; } }

		public CraftMessage BaseCraft { get { return this; } }

		/// <summary>
		/// The full fertilize cost prorated by the seconds left against the maturity.
		/// </summary>
		public int FertilizeCost(long timeRemaining)
		{
			if (fertilizeCost <= 0)
			{
				return fertilizeCost;
			}
			return CurrencyConverterFactory.GetFactory().ProratedFertilizeCost(maturity, fertilizeCost, (int)timeRemaining, 1);
		}

		/// <summary>
		/// Any positive favor cost takes precedence over the cash cost, as for board items.
		/// </summary>
		public CurrencyManager.CurrencyType GetCurrencyType()
		{
			if (favorCost > 0)
			{
				return CurrencyManager.CurrencyType.FAVORPOINTS;
			}
			return CurrencyManager.CurrencyType.CASH;
		}

		public int GetCurrencyCost()
		{
			if (favorCost > 0)
			{
				return favorCost;
			}
			return cost;
		}
	}
}
