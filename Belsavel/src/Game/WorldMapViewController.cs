/*
 * Controls the world map root view: it creates the view, feeds it energy, currency and timer data,
 * and opens stores, settings, the sale dialog, the inbox and Facebook login when buttons are
 * pressed. Present loads the root view, configures it, then subscribes to game-context updates and
 * the Android back button. OnViewDismiss removes those subscriptions and cleans up the quest
 * slider. Back presses show an exit confirmation built in the constructor, whose button quits the
 * application.
 */
using UnityEngine;

using Belsavel.UI;
using Belsavel.Social;
using Belsavel.Core;
using Belsavel.UI.Snapshotter;
using Belsavel.Core.GameContext;
using Belsavel.CurrencyShop;
using Belsavel.Shop;
using System;
using Belsavel.Game.UI;
using Belsavel.Energy;

namespace Belsavel.Game
{
    public class WorldMapViewController : IViewEventSubscriber, IViewDismissSubscriber
    {
        private WorldMapView _worldMapView;
        private QuestsSliderViewController _sliderVC;

        MessageViewController _exitDialogController;

        /// <summary>
        /// WorldMapView sets this once the configured sale product is found in the store list;
        /// ShowSaleDialog does nothing while it is null.
        /// </summary>
        public FavorPackage favorPackage = null;

		public WorldMapViewController()
        {
            string buttonExit = Singleton<AppStrings>.Instance.StringForKey("EXIT:BUTTON:EXIT");

			// Built once here and reused for every back press instead of being rebuilt each time.
			_exitDialogController = new MessageViewController (Singleton<AppStrings>.Instance.StringForKey ("EXIT:HEADER:EXIT_GAME"),
				Singleton<AppStrings>.Instance.StringForKey ("EXIT:BODY:EXIT_GAME"),
				"MessageDialog", buttonExit, null, () => {
				Application.Quit();
			}
                , null, true);
        }

		public static void Present(WorldMapViewController controller)
		{
			controller.ShowView();
		}

		private void ShowView(){
            ViewManagerRegistry.MainViewManager.FindOrCreate<RootView>("WorldMapRootView", (RootView rootView) =>
			{
				_worldMapView = rootView.GetComponent<WorldMapView>();

				// If the WorldMapView component is missing, only configuring is skipped; listeners
				// are still added and the view still becomes root.
				if (_worldMapView != null)
				{
					_worldMapView.Configure(this);
				}
				// Listeners are added only after the root view exists; OnViewDismiss is the
				// matching place that removes them.
				AddListeners();
				rootView.SubscribeToViewEvents(this);
				rootView.ReplaceRoot();
			});
		}

        public void OnViewDismiss(GameObject view)
        {
			RootView viewAfterPresentation = view.GetComponent<RootView>();
            if (viewAfterPresentation != null)
            {
                viewAfterPresentation.UnsubscribeToViewEvents(this);
            }
            RemoveListeners();
            if (_sliderVC != null)
            {
                _sliderVC.Cleanup();
            }
        }

		private void AddListeners()
		{
			GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated;
            Singleton<AndroidBackButtonManager>.Instance.AndroidBackButtonPressedStack += HandleBackButtonPressed;
		}

        private void RemoveListeners()
        {
            GameContextController.OnGameContextUpdated -= HandleOnGameContextUpdated;
            Singleton<AndroidBackButtonManager>.Instance.AndroidBackButtonPressedStack -= HandleBackButtonPressed;
        }

        void HandleBackButtonPressed()
        {
            MessageViewController.Present (_exitDialogController, ViewPresentation.Immediate);
        }

        private void HandleOnGameContextUpdated(System.Collections.Generic.Dictionary<string, object> updatedKeys)
        {
            if (_worldMapView != null)
            {
                // Any context update reconfigures the whole header, which also hides and
                // re-requests the sale button.
                _worldMapView.Configure(this);
            }
        }

        public void ShowSaleDialog() {
            if (favorPackage == null) {
                return;
            }
            CurrencySinglePackageController currencyPackageController = new CurrencySinglePackageController(favorPackage);
            currencyPackageController.prefabName = "SaleDialog";
            CurrencySinglePackageController.Present (currencyPackageController, ViewPresentation.Immediate);
        }

        public void ShowCurrencyStore()
        {
            var currencyShop = new CurrencyShopViewController();
            currencyShop.dialogPrefabName = "GemStoreDialog";
            currencyShop.normalItemViewPrefabName = "CurrencyItemView";
            currencyShop.saleItemViewPrefabName = "CurrencySaleItemView";
            currencyShop.productType = StoreProductType.FavorPackage;
            CurrencyShopViewController.Present(currencyShop, ViewPresentation.Immediate);
        }

        public void ShowEnergyStore()
        {
            // The main canvas is paused and snapshotted before the energy store opens. The refill
            // dialog shown after a successful purchase gets back-button hiding and
            // snapshot-removal behaviours added if they are missing.
            MainCanvasSnapshotter.PauseAndDisplay();

            var energyStore = new EnergyStoreViewController();
            energyStore.dialogName = "EnergyAskFriendDialog";
            energyStore.PostPurchaseSuccessAction = () =>
            {
                ViewManagerRegistry.MainViewManager.Create<Belsavel.UI.Dialog>("EnergyRefilledDialog", (Belsavel.UI.Dialog dialog) =>
                {
                    dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
                    dialog.GetOrAddComponent<SnapshotRemovalBehavior>();
                    dialog.Show();
                });
            };
            EnergyStoreViewController.Present(energyStore);
        }

        public void ShowSettings()
        {
            SettingsViewController.Present(new SettingsViewController());
        }

        public void PressedFacebookButton()
        {
            AppFacebookHelper.Instance.Login();
        }

        public void PressedInboxButton() 
        {
            SocialDialogHelper.ShowDialogWithType(SocialDialogType.Inbox, ViewPresentation.Immediate);
        }

        public void PresentQuestSlider(GameObject holder)
        {
            // Quests stay off when the minimum level is 0 or less. With a minimum of 5, players at
            // level 5 and above get the slider.
            if (Singleton<AppConstants>.Instance.MinLevelForQuests > 0 && 
                Singleton<UserInfo>.Instance.Level >= Singleton<AppConstants>.Instance.MinLevelForQuests) 
            {
                _sliderVC = new QuestsSliderViewController();
                QuestsSliderViewController.Present(_sliderVC, holder);
            }
        }

		public int GetCurrentEnergy()
		{
			return Singleton<EnergyManager>.Instance.Energy();
		}

        public bool IsEnergyFull()
        {
            // Being at or above the maximum counts as full, so energy over the cap also hides the
            // countdown.
            return this.GetCurrentEnergy() >= Singleton<EnergyManager>.Instance.MaxEnergy();
        }

		public string GetFormattedEnergyCountdownString()
		{
			int timeLeft = Singleton<EnergyManager>.Instance.TimeUntilNextEnergy();
			// Zero seconds left yields an empty string, so the view shows blank timer text.
			if (timeLeft == 0) {
				return string.Empty;
			}
            TimeSpan timeSpan = TimeSpan.FromSeconds(timeLeft);
            // Minutes and seconds are printed with two digits each, so 125 seconds becomes "+1 in
            // 02:05"; the hours part of the span is not printed.
            return string.Format("+1 in {0:D2}:{1:D2}", timeSpan.Minutes, timeSpan.Seconds);
		}

		public int GetCurrentCurrency()
		{
			return Singleton<UserInfo>.Instance.FavorAmount;
		}
	}
}
