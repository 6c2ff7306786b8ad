/*
 * Shows the settings dialog over a paused snapshot of the main canvas and serves as the settings
 * view's backend for reading and writing user preferences. While shown, every game context update
 * reconfigures the view; the listener is removed on dismiss. Social platform sign-in shows a
 * processing view while authenticating.
 */
using System.Collections.Generic;
using UnityEngine;
using Belsavel.Core;
using Belsavel.UI;
using Belsavel.Game;
using Belsavel.Audio;
using Belsavel.Core.GameContext;

using Belsavel.Social;

namespace Belsavel.Game
{
	public class SettingsViewController : IViewEventSubscriber, IViewDismissSubscriber
	{
		private SettingsView _settingsView = null;

		public SettingsViewController()
		{
		}
		
		/// <summary>
		/// Calls ShowView directly instead of queuing, so the dialog opens at once regardless of
		/// the presentation queue.
		/// </summary>
		public static void Present(SettingsViewController controller)
		{
			controller.ShowView();
		}

		void ShowView()
		{
			// The snapshot is paused before the dialog is created; a SnapshotRemovalBehavior is
			// then added to the dialog.
			Snapshotter.MainCanvasSnapshotter.PauseAndDisplay();

			ViewManagerExtensions.Create<Dialog>(ViewManagerRegistry.MainViewManager, "SettingsDialog", (dialog) => {
				
	            _settingsView = dialog.gameObject.GetComponent<SettingsView>();
	            _settingsView.Configure(this);
	            dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
	            dialog.GetOrAddComponent<SnapshotRemovalBehavior>();
	            dialog.SubscribeToViewEvents(this);
	            dialog.Show();
				AddListeners();
			
			});
		}

		public void OnViewDismiss(GameObject view)
		{
			RemoveListeners();
			view.GetComponent<Dialog>().UnsubscribeToViewEvents(this);
		}
		
		// Private...
		private void AddListeners()
		{
			GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated;
		}
		
		private void RemoveListeners()
		{
			GameContextController.OnGameContextUpdated -= HandleOnGameContextUpdated;
		}
		
		/// <summary>
		/// Reconfigures on any key, so the view reflects whatever changed.
		/// </summary>
		private void HandleOnGameContextUpdated(Dictionary<string, object> updatedKeys)
		{
			if (_settingsView != null)
	        {
	            _settingsView.Configure(this);
	        }
		       
		}
		
		// Public..
		public bool IsSoundEffectsOn()
	    {
	        return UserInfo.Instance.EffectsSoundEnabled;
	    }

	    public bool IsMusicSoundOn()
	    {
	        return UserInfo.Instance.MusicSoundEnabled;
	    }

	    public bool IsHintsOn()
	    {
	        return AppUserInfo.Instance.HintsEnabled;
	    }

	    /// <summary>
	    /// Stores the flag and sets the SFX master volume to 1 or 0, so the change takes effect
	    /// immediately.
	    /// </summary>
	    public void SetSoundEffects(bool newValue)
	    {
	        UserInfo.Instance.EffectsSoundEnabled = newValue;
	        AudioController.Instance.SetMasterVolumeSFX(newValue == true ? 1 : 0);
	    }

	    public void SetMusicSound(bool newValue)
	    {
	        UserInfo.Instance.MusicSoundEnabled = newValue;
	        // Music volume is likewise set to 1 or 0 from the flag.
	        AudioController.Instance.SetMasterVolumeMusic(newValue == true ? 1 : 0);
	    }

	    public void SetHints(bool newValue)
	    {
	        AppUserInfo.Instance.HintsEnabled = newValue;
	    }

	    public bool IsNotificationsOn()
	    {
	        return UserInfo.Instance.AllLocalNotificationEnabled;
	    }

	    public void SetNotifications(bool newValue)
	    {
	        UserInfo.Instance.AllLocalNotificationEnabled = newValue;
	    }

	    public void PresentFAQDialog()
	    {
	        FAQViewController.Present(new FAQViewController());
	    }

	    /// <summary>
	    /// When authenticated, opens achievements at once. Otherwise it shows a processing view and
	    /// authenticates, dismissing the processing view in the callback on both outcomes. On
	    /// success it refreshes the view and opens achievements; on failure it shows an error
	    /// message.
	    /// </summary>
	    public void OpenSocialPlatform()
	    {
	        if (SocialPlatformUtils.Instance.Authenticated() == true)
	        {
	            SocialPlatformUtils.Instance.ShowAchievementUI();
	        }
	        else
	        {
	            ProcessingViewController.Present(new ProcessingViewController("ProcessingViewDialog"), ViewPresentation.Immediate);
					
	            SocialPlatformUtils.Instance.Authenticate((success) => {
	                ProcessingViewController.Dismiss();
	                if (success == true)
	                {
	                    // _settingsView was set in ShowView's callback.
	                    _settingsView.Configure(this);
	                    SocialPlatformUtils.Instance.ShowAchievementUI();
	                }
	                else
	                {
	                    string errorMessage = string.Empty;
							
	                    errorMessage = AppStrings.Instance.StringForKey("GOOGLE_PLAY:LOGIN_ERROR");
	                    MessageViewController.Present(new MessageViewController(
	                        AppStrings.Instance.StringForKey("DIALOG:HEADER_FAILURE"),
	                        errorMessage), ViewPresentation.Immediate);
	                }		
	            });
	        }
	    }

	    public void OpenSocialPlatformLogout()
	    {
	        SocialPlatformUtils.Instance.SignOut();
	    }

	    public bool IsGooglePlayLoggedIn()
	    {
	        return SocialPlatformUtils.Instance.Authenticated();
	    }
		
	    public void FacebookLogin()
	    {
	        AppFacebookHelper.Instance.Login(null);
	    }
		
	    public void FacebookLogout()
	    {
	        AppFacebookHelper.Instance.Logout();
	    }
	}
}
