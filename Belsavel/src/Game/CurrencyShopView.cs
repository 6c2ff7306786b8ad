/*
 * Dialog component that gives its table to a CurrencyShopViewController as data source, asks it to
 * load the items on Start, and passes reload and cancel requests through. Configure must run
 * before Start, which uses the controller.
 */
using UnityEngine;
using Belsavel.Core;
using Belsavel.UI;

namespace Belsavel.Game
{
    public class CurrencyShopView : MonoBehaviour, IConfigurable<CurrencyShopViewController>
    {
        [SerializeField]
        private VerticalTableView _tableView;
        private CurrencyShopViewController _controller;
        
        public void Configure(CurrencyShopViewController inputController)
        {
            _controller = inputController;
            _tableView.DataSource = inputController;
        }

        private void Start()
        {
            _controller.PresentCurrencyItems();
        }

        public void Refresh()
        {
            _tableView.ReloadData();
        }

        public void CancelPurchase()
        {
            _controller.CancelPurchase();
        }
    }
}
