using System.Collections;
using Belsavel.Core;
using Belsavel.Currency;
using Belsavel.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.Game.UI
{
    /// <summary>
    /// Offers one boost of a boosts row for gems: its name and price, a buy button that can be pressed while
    /// the player's gems cover the price, and the gem store. The pre-game prefab buys for the level
    /// about to start, the in-level one for the level in play.
    /// </summary>
    public class BoostPurchaseView : MonoBehaviour, IBoostPurchaseView
    {
        /// <summary>
        /// Seconds between two looks at the player's gems.
        /// </summary>
        private const float UPDATE_INTERVAL = 0.5f;

        /// <summary>
        /// Set on the pre-game prefab: what it buys waits for the level to start.
        /// </summary>
        public bool preGamePurchase;

        [SerializeField] private Image _iconImage;
        [SerializeField] private FontController _nameText;
        [SerializeField] private FontController _costText;
        [SerializeField] private Button _buyButton;
        [SerializeField] private Button _currencyStoreButton;

        private BoostsViewController _controller;

        public int Index
        {
            get;
            set;
        }

        private void Awake()
        {
            _buyButton.onClick.AddListener(BuyButtonPressed);
            _currencyStoreButton.onClick.AddListener(CurrencyStoreButtonPressed);
        }

        public void Configure(BoostViewConfig config)
        {
            _controller = config.controller;
            Index = config.index;
            transform.localPosition = config.position;
            IBoost boost = _controller.GetBoost(Index);
            _iconImage.AsyncLoadSprite(boost.BoostIconName());
            _nameText.text = boost.Item.BaseItem.name;
            UpdatePrice();
        }

        /// <summary>
        /// Keeps the buy button in step with the player's gems (bought in the gem store meanwhile)
        /// while the view is up.
        /// </summary>
        public void StartUpdateCoroutine()
        {
            StartCoroutine(UpdatePriceCoroutine());
        }

        private IEnumerator UpdatePriceCoroutine()
        {
            while (true)
            {
                yield return new WaitForSeconds(UPDATE_INTERVAL);
                UpdatePrice();
            }
        }

        private void UpdatePrice()
        {
            int cost = _controller.GetBoost(Index).Item.favorCost;
            _costText.text = cost.ToString();
            _buyButton.interactable = CurrencyManager.Instance.CheckIfUserCanAfford(cost, CurrencyManager.CurrencyType.FAVORPOINTS);
        }

        public void BuyButtonPressed()
        {
            if (preGamePurchase)
            {
                _controller.PurchasePreGameBoost(Index, 1);
            }
            else
            {
                _controller.PurchaseBoost(Index, 1);
            }
        }

        public void CurrencyStoreButtonPressed()
        {
            _controller.ShowCurrencyStore();
        }
    }
}
