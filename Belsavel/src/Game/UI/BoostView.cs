using Belsavel.Core;
using Belsavel.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Belsavel.Game.UI
{
    /// <summary>
    /// One boost of a boosts row: its icon and name, how many the player holds (its price while
    /// none), and whether it is the one selected. A tap on it selects it through the row's
    /// controller.
    /// </summary>
    public class BoostView : MonoBehaviour, IBoostView, IPointerClickHandler
    {
        [SerializeField] private Image _iconImage;
        [SerializeField] private FontController _nameText;
        [SerializeField] private FontController _amountText;
        [SerializeField] private FontController _costText;
        [SerializeField] private GameObject _selectedObject;

        private IBoostsViewController _controller;

        public int Index
        {
            get;
            set;
        }

        /// <summary>
        /// Called again whenever the boosts change, so it shows the row's current state.
        /// </summary>
        public void Configure(IBoostsViewController controller)
        {
            _controller = controller;
            IBoost boost = controller.GetBoost(Index);
            int amount = controller.GetBoostAmountForBoost(Index);

            _iconImage.AsyncLoadSprite(boost.BoostIconName());
            _nameText.text = boost.Item.BaseItem.name;
            _amountText.text = amount.ToString();
            _costText.text = boost.Item.favorCost.ToString();
            _costText.gameObject.SetActive(amount == 0);
            _selectedObject.SetActive(controller.GetCurrentlySelectedBoostIndex() == Index);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            _controller.BoostSelected(Index);
        }
    }
}
