/*
 * Fills one shop row from a CurrencyItemViewController with its icon, name, prices, reward amount
 * and a sale banner, and routes the buy button to the controller.
 */
using System;
using Belsavel.CurrencyShop;
using Belsavel.Core;
using Belsavel.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.Game.UI
{
    public class CurrencyItemView : MonoBehaviour, IConfigurable<CurrencyItemViewController>
    {
        [SerializeField] private Image _itemImage;
        [SerializeField] private Image _saleBanner;
        [SerializeField] private FontController _packageName;
        [SerializeField] private FontController _originalPrice;
        [SerializeField] private FontController _currentPrice;
        [SerializeField] private FontController _currencyAmount;

        private CurrencyItemViewController _controller;

        public void Configure(CurrencyItemViewController controller)
        {
            _controller = controller;

            _itemImage.AsyncLoadSprite(controller.imageName);

            // The banner shows only when there is a discount and a base item; Discount 20 with no
            // base product leaves it hidden.
            if (controller.item.Discount > 0 && _controller.baseItem != null)
            {
                _saleBanner.gameObject.SetActive(true);
            }
            else
            { 
                _saleBanner.gameObject.SetActive(false);
            }

            // A null name shows as blank text.
            if (controller.item.Name == null) {
                _packageName.text = string.Empty;
            } else {
                _packageName.text = controller.item.Name;
            }
            //Only set original price if there's a sale and baseItem (which holds
            //the real price associated with the controller's item)
            if (_originalPrice != null && controller.item.Discount > 0 && _controller.baseItem != null)
            {
                _originalPrice.text = _controller.baseItem.PriceString;
            }

            _currentPrice.text = controller.item.PriceString;
            // n0 adds group separators and drops decimals, so 12500 shows as 12,500 under an
            // English culture.
            _currencyAmount.text = String.Format("{0:n0}", controller.item.RewardAmount);
        }

        public void OnBuyButtonPressed()
        {
            _controller.OnBuyButtonPressed();
        }
    }
}
