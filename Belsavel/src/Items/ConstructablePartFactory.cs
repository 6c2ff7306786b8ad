/*
 * Creates buy-flow parts through one shared, lazily created instance from GetFactory. It asks
 * CellBoardItemList for an item's currency type and returns a currency part or a plain storage
 * part to match.
 */
using UnityEngine;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Events;
using Belsavel.Currency;

namespace Belsavel.Items {
	public class ConstructablePartFactory : IConstructablePartFactory {
		static ConstructablePartFactory _factoryInstance;
		public ConstructablePartFactory() {
		}

		public static ConstructablePartFactory GetFactory() {
			if (_factoryInstance == null) {
				_factoryInstance = new ConstructablePartFactory();
			}

			return _factoryInstance;
		}

		public ConstructablePart MakeConstructablePart(int partId, int quantity) {
			CurrencyManager.CurrencyType type = CellBoardItemList.Instance.GetCurrencyType (partId);
			// NONE marks an ordinary item; any other type makes a part that reads the currency
			// balance.
			if (type != CurrencyManager.CurrencyType.NONE) {
				return new ConstructableCurrencyPart (partId, quantity, type);
			} else {
				return new ConstructablePart (partId, quantity);
			}
		}
		
		public ConstructablePart MakeConstructablePart(CurrencyManager.CurrencyType currencyType, int quantity) {
			int currencyItemId = CellBoardItemList.Instance.GetCurrencyItemId (currencyType);
			return new ConstructableCurrencyPart (currencyItemId, quantity, currencyType);
		}
	}
}
