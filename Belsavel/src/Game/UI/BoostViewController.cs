/*
 * Contracts between a boosts controller and its boost views. Each view holds an index and is
 * configured either with a BoostViewConfig or with the controller itself. The controller looks up
 * the boost, its count, the selection and purchases by that index.
 */
using Belsavel.Core;
using Belsavel.Core.Protobuf;
using Belsavel.UI;
using Belsavel.Core.GameContext;
using Belsavel.Currency;
using Belsavel.Items;
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.Game.UI
{
    /// <summary>
    /// Configuration for a purchase view: the concrete owning controller, the view's boost index,
    /// and a Vector3 position.
    /// </summary>
    public struct BoostViewConfig
    {
        public BoostsViewController controller;
        public int index;
        public Vector3 position;
    }

    public interface IBoostPurchaseView : IConfigurable<BoostViewConfig>
    {
        int Index
        {
            get;
            set;
        }

        void StartUpdateCoroutine();
    }

    public interface IBoostView :
        IConfigurable<IBoostsViewController>
    {
        int Index
        {
            get;
            set;
        }
    }

    public interface IBoostsViewController
    {
        IBoost GetBoost(int index);

        int GetBoostAmountForBoost(int index);

        int GetCurrentlySelectedBoostIndex();

        void BoostSelected(int index);

        void PurchasePreGameBoost(int index, int quantity);

        void PurchaseBoost(int index, int quantity);

        void ShowCurrencyStore();
    }
}
