/*
 * Shows one package's amount and prices for a CurrencySinglePackageController, with a spinner
 * until the package is known. On Awake it subscribes to the controller's static retrieval event.
 * When that event fires, it re-runs Configure with the controller it already holds, so a view
 * created before the product list arrives fills itself in later. The purchase and cancel buttons
 * go straight to the controller.
 */
using UnityEngine;
using Belsavel.Core;
using Belsavel.UI;

namespace Belsavel.Game
{
    public class CurrencySinglePackageView : MonoBehaviour, IConfigurable<CurrencySinglePackageController>
    {
        [SerializeField] private FontController _currencyAmount;
        [SerializeField] private FontController _currentPrice;
        [SerializeField] private FontController _basePrice;
        [SerializeField] private GameObject[] _objectsToHideWhenLoading;
        [SerializeField] private GameObject _spinner;

        private CurrencySinglePackageController _controller;

        void Awake()
        {
            CurrencySinglePackageController.OnPackageRetrievedSuccess += ControllerReady;
        }

        void OnDisable()
        {
            CurrencySinglePackageController.OnPackageRetrievedSuccess -= ControllerReady;
        }

        public void Configure(CurrencySinglePackageController inputController)
        {
            _controller = inputController;
            // The texts are set only once a package exists; before that they keep their prefab
            // values.
            if (_controller.IsReady()) {
                _currentPrice.text = string.Format("{0} {1}", AppStrings.Instance.StringForKey("BOOSTS:BUTTON:BUY"), _controller.GetFormattedPriceString());
                _currencyAmount.text = _controller.GetFormattedAmountString();
                if (_basePrice != null)
                {
                    _basePrice.text = _controller.GetFormattedBasePriceString();
                }
            }
            SetVisibilityOfItemsWhileLoading(_controller.IsReady());
        }

        private void ControllerReady()
        {
            Configure(_controller);
        }

        private void SetVisibilityOfItemsWhileLoading(bool visible) {
            // When visible is true the listed objects are shown and the spinner is hidden, and the
            // reverse while loading. Null entries are skipped.
            for(int i = 0; i < _objectsToHideWhenLoading.Length; ++i) {
                if (_objectsToHideWhenLoading[i] != null)
                {
                    _objectsToHideWhenLoading[i].SetActive(visible);
                }
            }
            _spinner.SetActive(!visible);
        }

        public void ConfirmPurchase()
        {
            _controller.PurchaseCurrencyItem();
        }

        public void CancelPurchase()
        {
            _controller.CancelPurchase();
        }
    }
}
