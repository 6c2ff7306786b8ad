/*
 * Unity view for the energy refill store. Configure fills the cost text and picks the ask-friends
 * panel when connected or the Facebook-connect panel when not. Update refreshes the energy count,
 * the life toggles and the refill timer every frame, and asks the controller to close the dialog
 * once energy is full. Buttons forward to EnergyStoreViewController, which must be set through
 * Configure before Update runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.UI;

namespace Belsavel.Game {
public class EnergyStoreView : MonoBehaviour, IConfigurable<EnergyStoreViewController>
{
  [SerializeField] private FontController _currentEnergyText;
  [SerializeField] private FontController _energyRefillText;
  [SerializeField] private FontController _energyCostText;
  [SerializeField] private GameObject _askFriendsView;
  [SerializeField] private GameObject _fbConnectView;
  [SerializeField] private GameObject _fbConnectRewardView;
  [SerializeField] private FontController _fbConnectRewardText;
  [SerializeField] private List<Toggle> _lives;

  private EnergyStoreViewController _controller;

  public void Configure(EnergyStoreViewController inputController)
  {
    _controller = inputController;
    _energyCostText.text = _controller.EnergyItemCost().ToString();

    if(Singleton<Belsavel.Social.FacebookHelper>.Instance.IsConnected) {
      _fbConnectView.SetActive(false);
      _fbConnectRewardView.SetActive(false);
      _askFriendsView.SetActive(true);
    }
    else {
      _fbConnectView.SetActive(true);
      _askFriendsView.SetActive(false);
      if(AppFacebookHelper.Instance.ShouldAwardLoginIncentive()) {
        _fbConnectRewardView.SetActive(true);
        // Connecting with the incentive also buys a refill, so the net gain shown is the bonus
        // minus the item cost; a bonus of 10 with a cost of 6 shows "+4".
        _fbConnectRewardText.text = string.Format("+{0}", Singleton<AppConstants>.Instance.FacebookInitialLoginBonusFavor() - _controller.EnergyItemCost());
      } else {
        _fbConnectRewardView.SetActive(false);
      }
    }
  }

  public void ConfirmPurchase()
  {
    _controller.BuyEnergy();
  }

  public void FacebookConnectButtonPressed() {
    _controller.FacebookConnectAndBuyEnergy();
  }

  public void CancelPurchase()
  {
    _controller.CancelPurchase();
  }

  public void AskFriendsButtonPressed()
  {
    _controller.ShowRequestLivesDialog();
  }
  
  void Update()
  {
    // The text is optional in the layout, while the refill text below is always expected.
    if (_currentEnergyText != null) {
      _currentEnergyText.text = _controller.CurrentEnergyAsString();
    }

    if(_lives.Count > 0) {
      int currentEnergy = _controller.CurrentEnergy();
      for(int i = 0; i < _lives.Count; ++i) {
        // Toggle i is on while i + 1 ≤ energy, so energy 3 with five toggles lights the first
        // three.
        _lives[i].isOn = i + 1 <= currentEnergy;
      }
    }

    _energyRefillText.text = _controller.TimeToNextEnergy();
    // Runs every frame, so the store closes as soon as energy refills to max while it is open.
    _controller.HideViewIfFull();
  }
}
}
