/*
 * Shows the player's stored settings and sends the player's changes to SettingsViewController.
 * Start wires each toggle and button to its handler; Configure then keeps the controller, sets
 * each toggle from the controller's stored value and shows one button of each sign-in and sign-out
 * pair. The toggle handlers pass a change on only when WasTouched reports a touch, so values set
 * by Configure are not sent back. Every handler uses _controller without a null check, so
 * Configure has to run before the player can press anything.
 */
using UnityEngine;
using UnityEngine.UI;

using Belsavel.Core;
using Belsavel.Social;
using Belsavel.UI;

namespace Belsavel.Game
{
	/// <summary>
	/// The settings dialog: toggles for sound effects, music, hints and notifications, the FAQ, Google Play and
	/// Facebook sign-in buttons. Configure shows the stored values; the toggles and buttons call
	/// back into the controller.
	/// </summary>
	public class SettingsView : MonoBehaviour, IConfigurable<SettingsViewController>
	{
		[SerializeField]
		private Toggle _soundEffectsToggle;
		[SerializeField]
		private Toggle _musicToggle;
		[SerializeField]
		private Toggle _hintsToggle;
		[SerializeField]
		private Toggle _notificationsToggle;
		[SerializeField]
		private Button _faqButton;
		[SerializeField]
		private Button _googlePlayLoginButton;
		[SerializeField]
		private Button _googlePlayLogoutButton;
		[SerializeField]
		private Button _facebookLoginButton;
		[SerializeField]
		private Button _facebookLogoutButton;

		private SettingsViewController _controller;

		void Start()
		{
			// Listeners are added in Start, which Unity runs once per component, so each handler
			// is registered a single time however often Configure runs.
			_soundEffectsToggle.onValueChanged.AddListener(OnSoundEffectsToggled);
			_musicToggle.onValueChanged.AddListener(OnMusicToggled);
			_hintsToggle.onValueChanged.AddListener(OnHintsToggled);
			_notificationsToggle.onValueChanged.AddListener(OnNotificationsToggled);
			_faqButton.onClick.AddListener(OnFAQButtonPressed);
			_googlePlayLoginButton.onClick.AddListener(OnGooglePlayLoginButtonPressed);
			_googlePlayLogoutButton.onClick.AddListener(OnGooglePlayLogoutButtonPressed);
			_facebookLoginButton.onClick.AddListener(OnFacebookLoginButtonPressed);
			_facebookLogoutButton.onClick.AddListener(OnFacebookLogoutButtonPressed);
		}

		/// <summary>
		/// SetIsOn marks the change as made by code, so the toggle handlers ignore it.
		/// </summary>
		public void Configure(SettingsViewController controller)
		{
			_controller = controller;
			_soundEffectsToggle.SetIsOn(controller.IsSoundEffectsOn());
			_musicToggle.SetIsOn(controller.IsMusicSoundOn());
			_hintsToggle.SetIsOn(controller.IsHintsOn());
			_notificationsToggle.SetIsOn(controller.IsNotificationsOn());

			// Exactly one of each pair is active: the login button while signed out, the logout
			// button while signed in.
			bool googlePlayLoggedIn = controller.IsGooglePlayLoggedIn();
			_googlePlayLoginButton.gameObject.SetActive(!googlePlayLoggedIn);
			_googlePlayLogoutButton.gameObject.SetActive(googlePlayLoggedIn);

			// Facebook state comes from the FacebookHelper singleton, not from the controller as
			// the Google Play state does.
			bool facebookConnected = Singleton<FacebookHelper>.Instance.IsConnected;
			_facebookLoginButton.gameObject.SetActive(!facebookConnected);
			_facebookLogoutButton.gameObject.SetActive(facebookConnected);
		}

		public void OnSoundEffectsToggled(bool isOn)
		{
			// A change made by code through SetIsOn lands here too; WasTouched keeps it from
			// reaching the controller.
			if (_soundEffectsToggle.WasTouched())
			{
				_controller.SetSoundEffects(isOn);
			}
		}

		public void OnMusicToggled(bool isOn)
		{
			if (_musicToggle.WasTouched())
			{
				_controller.SetMusicSound(isOn);
			}
		}

		public void OnHintsToggled(bool isOn)
		{
			if (_hintsToggle.WasTouched())
			{
				_controller.SetHints(isOn);
			}
		}

		public void OnNotificationsToggled(bool isOn)
		{
			if (_notificationsToggle.WasTouched())
			{
				_controller.SetNotifications(isOn);
			}
		}

		public void OnFAQButtonPressed()
		{
			_controller.PresentFAQDialog();
		}

		public void OnGooglePlayLoginButtonPressed()
		{
			_controller.OpenSocialPlatform();
		}

		/// <summary>
		/// Signing out changes no game-context data, so the view refreshes itself.
		/// </summary>
		public void OnGooglePlayLogoutButtonPressed()
		{
			// Only this handler refreshes the view; after a Google Play login or either Facebook
			// button, the buttons stay as they were until Configure runs again.
			_controller.OpenSocialPlatformLogout();
			Configure(_controller);
		}

		public void OnFacebookLoginButtonPressed()
		{
			_controller.FacebookLogin();
		}

		public void OnFacebookLogoutButtonPressed()
		{
			_controller.FacebookLogout();
		}
	}
}
