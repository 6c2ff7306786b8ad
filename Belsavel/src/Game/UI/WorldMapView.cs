/*
 * Drives the world map header: currency and energy counters, the energy refill timer, the sale
 * button and the Facebook inbox and connect buttons, with every button press passed to a
 * WorldMapViewController. Configure must run before Start, because Start uses the controller to
 * present the quest slider and begins a coroutine that polls it every 0.8 seconds. Social, login
 * and game-context events subscribed in Awake re-evaluate the Facebook buttons and inbox badge.
 * OnDestroy removes the same handlers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

using Belsavel.Core;
using Belsavel.UI;
using Belsavel.Core.GameContext;
using Belsavel.UI.Snapshotter;
using Belsavel.Social;

namespace Belsavel.Game.UI
{
    public class WorldMapView : MonoBehaviour
    {
        [SerializeField] Button _energyButton;
        [SerializeField] Button _currencyButton;
        [SerializeField] FontController _timerText;
        [SerializeField] FontController _energyAmountText;
        [SerializeField] FontController _currencyAmountText;

        [SerializeField] GameObject _questSliderHolder;

        [SerializeField] GameObject _inboxGameObject;

        [SerializeField] GameObject _inboxCountGameObject;
        [SerializeField] FontController _inboxCount;
        [SerializeField] GameObject _fbConnectGameObject;

        [SerializeField]
        GameObject _saleButton;
        WorldMapViewController _controller;

        WaitForSeconds _waitForSeconds;

        /// <summary>
        /// Starts at -1 so the first assignment of any non-negative amount writes the label; after
        /// that the text is rewritten only when the value changes, so setting 120 twice updates it
        /// once.
        /// </summary>
        int _cachedCurrency = -1;
        int Currency
        {
            set
            {
                if (value != _cachedCurrency)
                {
                    _cachedCurrency = value;
                    _currencyAmountText.text = _cachedCurrency.ToString();
                }
            }
        }

        /// <summary>
        /// Uses the same caching as the currency value, starting at -1.
        /// </summary>
        int _cachedEnergy = -1;

        int Energy
        {
            set
            {
                if (value != _cachedEnergy)
                {
                    _cachedEnergy = value;
                    _energyAmountText.text = _cachedEnergy.ToString();
                }
            }
        }

        void Awake()
        {
            // Handlers are attached here and detached in OnDestroy with the same method
            // references, so a destroyed view stops receiving these static events.
            FBLoginLinker.OnServerFBLoginSuccess += Storm8FBLoginSuccess;
            FBLogoutLinker.OnServerFBLogoutSuccess += Storm8FBLogoutSuccess;
            GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated;
            FBGiftingModel.SocialChanged += UpdateFBButtons;
            Soomla.Profile.ProfileEvents.OnSoomlaProfileInitialized += UpdateFBButtons;
        }

        void Start()
        {
            UpdateFBButtons();
            // _controller is set only by Configure, so Configure has to be called before this
            // component's Start.
            _controller.PresentQuestSlider(_questSliderHolder);
            StartCoroutine(UpdateHeader());
        }

        void OnDestroy()
        {
            FBLoginLinker.OnServerFBLoginSuccess -= Storm8FBLoginSuccess;
            FBLogoutLinker.OnServerFBLogoutSuccess -= Storm8FBLogoutSuccess;
            GameContextController.OnGameContextUpdated -= HandleOnGameContextUpdated;
            FBGiftingModel.SocialChanged -= UpdateFBButtons;
            Soomla.Profile.ProfileEvents.OnSoomlaProfileInitialized -= UpdateFBButtons;
        }

        public void Configure(WorldMapViewController inputController)
        {
            _controller = inputController;
            Currency = _controller.GetCurrentCurrency();
            Energy = _controller.GetCurrentEnergy();
            // When energy is full, the countdown is hidden and the energy button is disabled.
            // Otherwise the countdown text is set once here and kept current by UpdateHeader.
            if (_controller.IsEnergyFull())
            {
                _timerText.gameObject.SetActive(false);
                _energyButton.interactable = false;
            }
            else
            {
                _timerText.text = _controller.GetFormattedEnergyCountdownString();
                _timerText.gameObject.SetActive(true);
                _energyButton.interactable = true;
            }

            // The sale button is hidden on every Configure and shown again only if the store
            // product list contains the configured sale product ID; an empty or null ID skips the
            // request entirely.
            _saleButton.SetActive(false);
            if (!string.IsNullOrEmpty(Singleton<AppConstants>.Instance.SaleProductId))
            {
                Singleton<Belsavel.CurrencyShop.StoreProductManager>.Instance.RequestStoreProductList((Belsavel.CurrencyShop.StoreProduct[] productList) =>
                {
                    // The list arrives through a callback, so the list, the button and the
                    // controller are all checked again before use.
                    if (productList != null && _saleButton != null && _controller != null)
                    {
                        for (int i = 0; i < productList.Length; ++i)
                        {
                            Belsavel.CurrencyShop.StoreProduct item = productList[i];
                            if (item != null && item.ProductId.Equals(Singleton<AppConstants>.Instance.SaleProductId))
                            {
                                _saleButton.SetActive(true);
                                // The first matching product is wrapped as the controller's
                                // favorPackage, which ShowSaleDialog needs, and the search stops
                                // there.
                                _controller.favorPackage = new Belsavel.CurrencyShop.FavorPackage(item);
                                break;
                            }
                        }
                    }
                }, null);
            }
        }

        System.Collections.IEnumerator UpdateHeader()
        {
            // One WaitForSeconds is reused for every tick instead of allocating a new one each
            // loop.
            _waitForSeconds = new WaitForSeconds(0.8f);
            // Runs until the component is destroyed or its coroutines are stopped. Every 0.8 s it
            // refreshes the countdown (only while the timer label is active) and pushes energy and
            // currency through the caching setters.
            while (true)
            {
                yield return _waitForSeconds;
                if (_timerText.isActiveAndEnabled)
                {
                    _timerText.text = _controller.GetFormattedEnergyCountdownString();   
                }
                Energy = _controller.GetCurrentEnergy();
                Currency = _controller.GetCurrentCurrency();
            }
        }

        public void OnCurrencyButtonPressed()
        {
            _controller.ShowCurrencyStore();
        }

        public void OnEnergyButtonPressed()
        {
            _controller.ShowEnergyStore();
        }

        public void OnFacebookButtonPressed()
        {
            _controller.PressedFacebookButton();
        }

        public void OnInboxButtonPressed()
        {
            _controller.PressedInboxButton();
        }

        public void OnSaleButtonPressed()
        {
            _controller.ShowSaleDialog();
        }

        public void OnSettingsButtonPressed()
        {
            _controller.ShowSettings();
        }

        void Storm8FBLoginSuccess(string[] _appRequestIds)
        {
            UpdateFBButtons();
        }

        void Storm8FBLogoutSuccess()
        {
            UpdateFBButtons();
        }

        void HandleOnGameContextUpdated(Dictionary<string, object> updatedKeys)
        {
            // Only updates carrying the News key affect the Facebook buttons.
            if (updatedKeys.ContainsKey("News"))
            {
                UpdateFBButtons();
            }
        }

        void UpdateFBButtons()
        {
            // Connected users see the inbox and others see the connect button; exactly one of the
            // two is active.
            if (Singleton<FacebookHelper>.Instance.IsConnected)
            {
                _inboxGameObject.SetActive(true);
                _fbConnectGameObject.SetActive(false);
            }
            else
            {
                _inboxGameObject.SetActive(false);
                _fbConnectGameObject.SetActive(true);
            }

            List<ReceivedRequestMessage> requestOnlySocialMessages = Singleton<FBGiftingModel>.Instance.RequestEntries();
            List<GiftMessage> giftOnlySocialMessages = Singleton<FBGiftingModel>.Instance.AcceptAndResendGiftEntries();

            // The badge count is capped: with 7 requests, 5 gifts and a maximum of 9, it shows 9.
            int count = Math.Min(requestOnlySocialMessages.Count + giftOnlySocialMessages.Count,
                Singleton<AppConstants>.Instance.FacebookDialogConstants.maxInboxMessages);

            // A count of zero hides the badge instead of showing 0.
            if (count > 0)
            {
                _inboxCountGameObject.SetActive(true);
                _inboxCount.text = count.ToString();
            }
            else
            {
                _inboxCountGameObject.SetActive(false);
            }
        }
    }
}
