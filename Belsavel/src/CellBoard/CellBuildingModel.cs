/*
 * Derives build timing and the fertilize price from a cell's board message and its item data. The
 * cell's startTime holds the finish time: with startTime 1300, maturity 300 and Now 1100,
 * BuildStartTime is 1000, TimeLeft is 200, TimeElapsed is 100 and IsBuilding is true. Fertilizing
 * pays the prorated cost in favor points, records a change event and sets startTime to now, which
 * ends building.
 */
using UnityEngine;
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.Items;
using Belsavel.Currency;

namespace Belsavel.CellBoard
{
    public class CellBuildingModel : ICellBuildingModel
    {
        protected ICellMessage _cellMessage;
        protected ICellBoardItemMessage _itemMessage;

        public CellBuildingModel(ulong cellId)
        {
            _cellMessage = SharedBoard.Instance.GetCellById(cellId);
            _itemMessage = CellBoardItemList.Instance.LoadById(_cellMessage.BaseCell.itemId);
        }

        public ICellMessage CellMessage { get { return _cellMessage; }}
        public ICellBoardItemMessage ItemMessage { get { return _itemMessage; }}

        public string BuildingItemName { get { return ItemMessage.BaseItem.name; } }
        public string BuildingItemImageName { get { return ItemMessage.CellBoardItem.thumbnail; } }
        public long MatureTime { get { return CellMessage.BaseCell.startTime; } }
        public long BuildStartTime { get { return MatureTime - Maturity; } }
        public long TimeLeft { get { return MatureTime - TimeUtils.Now; } }
        public long Maturity { get { return ItemMessage.CellBoardItem.buildMaturity; } }
        public long TimeElapsed { get { return TimeUtils.Now - BuildStartTime; } }

        public int FertilizeCost
        {
            get
            {
                // A base cost of zero or below is returned unchanged; a positive one is prorated
                // by maturity and time left.
                int cost = ItemMessage.CellBoardItem.buildFertilizeCost;
                if (cost > 0)
                {
                    cost = CurrencyConverterFactory.GetFactory().ProratedFertilizeCost((int)Maturity, cost, (int)TimeLeft, 1);
                }
                return cost;
            }
        }

        public bool IsBuilding { get { return (TimeLeft > 0); } }

        protected virtual bool CanFertilizeBuilding()
        {
            if (!CurrencyManager.Instance.CheckIfUserCanAfford(FertilizeCost, CurrencyManager.CurrencyType.FAVORPOINTS)) { return false; }

            return true;
        }

        protected void SendFertilizeChangeEvent()
        {
            var message = new FertilizeBuildingChangeEventMessage(CellMessage.BaseCell.cellId, FertilizeCost);
            ChangeEventController.Instance.AddChangeEvent(message);
        }

        public virtual bool FertilizeBuilding()
        {
            if (!CanFertilizeBuilding()) { return false; }

            CurrencyManager.Instance.SpendCurrency(FertilizeCost, CurrencyManager.CurrencyType.FAVORPOINTS);
            // Sent before startTime changes, while FertilizeCost still reflects the time left;
            // afterwards TimeLeft would be zero.
            SendFertilizeChangeEvent();
            CellMessage.BaseCell.startTime = TimeUtils.Now;

            return true;
        }
    }
}
