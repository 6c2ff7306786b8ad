/*
 * Drives the energy refill store dialog. Present builds the dialog named by dialogName and
 * configures its EnergyStoreView with this controller, and the view then polls it each frame.
 * Purchases go through ItemManager.BuyItem and end by hiding the dialog and running one of three
 * caller-supplied hooks (success, error, cancel), which default to no-ops. Timer and energy
 * strings are cached so per-frame polling builds new strings only when the values change.
 */
using UnityEngine;
using Belsavel.Core;
using System.Collections;
using System;
using Belsavel.UI;
using Belsavel.UI.Snapshotter;
using Belsavel.Energy;
using S8Debug;

namespace Belsavel.Game {
public class EnergyStoreViewController
{
  /// <summary>
  /// Must be set before Present, because it names the dialog prefab to create.
  /// </summary>
  public string dialogName;

  public Action PostPurchaseSuccessAction = () => { return; };
  public Action PostPurchaseCancelAction = () => { return; };
  public Action PostPurchaseErrorAction = () => { return; };

  /// <summary>
  /// Set only inside the create callback, so it stays null until the dialog exists.
  /// </summary>
  private Dialog _dialog;

  public static void Present(EnergyStoreViewController controller) {
    controller.ShowView();
  }

  private TimeSpan _cachedTimerTimeSpan;
  private string _cachedTimerString;

  /// <summary>
  /// Starting at -1 makes the first call build the string for any non-negative energy.
  /// </summary>
  private int _cachedEnergy = -1;
  private string _cachedEnergyString;

  void ShowView()
  {
    MainCanvasSnapshotter.PauseAndDisplay();
    ViewManagerRegistry.MainViewManager.Create<Dialog>(dialogName, delegate(Dialog dialog) {
      _dialog = dialog;

      dialog.gameObject.SetActive(true);
      EnergyStoreView view = dialog.gameObject.GetComponent<EnergyStoreView>();
      view.Configure(this);

      dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
      dialog.GetOrAddComponent<SnapshotRemovalBehavior>();

      dialog.Show();
    });
  }

  public AppItemMessage EnergyItem()
  {
    return Singleton<AppItemList>.Instance.LoadById(Singleton<AppConstants>.Instance.EnergyRefillItemId);
  }

  public string TimeToNextEnergy()
  {
    TimeSpan span = TimeSpan.FromSeconds(Singleton<EnergyManager>.Instance.TimeUntilNextEnergy());
    if (!span.Equals(_cachedTimerTimeSpan)) {
      _cachedTimerTimeSpan = span;
      // Minutes and seconds only, so 125 seconds gives "+1 in 02:05"; hours are not shown.
      _cachedTimerString = string.Format("+1 in {0:D2}:{1:D2}", span.Minutes, span.Seconds);
    }
    return _cachedTimerString;
  }

  public int CurrentEnergy()
  {
    return Singleton<EnergyManager>.Instance.Energy();
  }

  public string CurrentEnergyAsString()
  {
    int currentEnergy = CurrentEnergy();
    if (_cachedEnergy != currentEnergy) {
      _cachedEnergy = currentEnergy;
      _cachedEnergyString = _cachedEnergy.ToString();
    }
    return _cachedEnergyString;
  }

  public int EnergyItemCost()
  {
    return EnergyItem().favorCost;
  }

  /// <summary>
  /// Waits one frame before buying; used after a login completes.
  /// </summary>
  public IEnumerator BuyEnergyAfterFrame() {
    yield return null;
    BuyEnergy();
  }

  public void BuyEnergy()
  {
    bool result = ItemManager.BuyItem(Singleton<AppConstants>.Instance.EnergyRefillItemId, 1,
      () => {
        Singleton<EnergyManager>.Instance.AddToEnergy((int)EnergyItem().bonusAmount, false);
        HideDialog();
        PostPurchaseSuccessAction();
      },
      () => {
        HideDialog();
        PostPurchaseErrorAction();
      }, 
      () => {
        HideDialog();
        PostPurchaseCancelAction();
      });

    // On false the method stops and the outcome is left to the callbacks; on true the refill is
    // credited, the dialog hidden and the success hook run right here.
    if(!result) {
      return;
    }

    Singleton<EnergyManager>.Instance.AddToEnergy((int)EnergyItem().bonusAmount, false);
    HideDialog();
    PostPurchaseSuccessAction();
  }

  public void CancelPurchase()
  {
    HideDialog();
    PostPurchaseCancelAction();
  }

  public void FacebookConnectAndBuyEnergy()
  {
    // Checked before login because a connected user no longer qualifies. With the incentive, the
    // refill is bought on the next frame via a coroutine on the dialog; without it, the view is
    // reconfigured to switch to the ask-friends panel.
    if(AppFacebookHelper.Instance.ShouldAwardLoginIncentive()) {
      // the user saw/accepted the incentive for facebook connect
      AppFacebookHelper.Instance.Login(delegate {
        _dialog.StartCoroutine(BuyEnergyAfterFrame());
      });
    } else {
      // facebook connect without the incentive
      AppFacebookHelper.Instance.Login(delegate {
        _dialog.GetComponent<EnergyStoreView>().Configure(this);
      });
    }
  }

  void HideDialog()
  {
    // Guards the period before the dialog is created and after its object is destroyed.
    if(_dialog != null && _dialog.gameObject != null) {
      _dialog.Hide();
    }
  }

  public void ShowRequestLivesDialog()
  {
    SocialDialogHelper.ShowDialogWithType(SocialDialogType.AskForLives, ViewPresentation.Immediate);
  }

  public void HideViewIfFull()
  {
    // Polled from the view's Update, so this closes the dialog whenever energy is at or above max.
    if(Singleton<EnergyManager>.Instance.Energy() >= Singleton<EnergyManager>.Instance.MaxEnergy()) {
      HideDialog();
    }
  }
}
}
