/*
 * Maps a board item to a storage type using keys like "3-2" for category 3, sub-category 2. It
 * falls back to "3-0" and finally to 0, the unlimited type.
 */
using Belsavel.Core.Protobuf;
using Belsavel.Core;
using Belsavel.Items;
using Belsavel;

namespace Belsavel.CellBoard {
	public class BoardStorageTypeMap : GameContextModel<StringToIntDictionaryMessage, BoardStorageTypeMap> {
		public int StorageTypeForItem(ICellBoardItemMessage item) {
			string category = string.Format("{0}-{1}", item.CellBoardItem.category, item.CellBoardItem.subCategory);
			if (Data.data.ContainsKey (category)) {
				return Data.data[category];
			}
			
			category = string.Format("{0}-0", item.CellBoardItem.category);
			if (Data.data.ContainsKey (category)) {
				return Data.data[category];
			}
			return 0;
		}
	}
}
