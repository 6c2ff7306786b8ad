/*
 * Wraps the shared FacebookHelper for the game and shows a processing dialog around login, logout
 * and invite calls, dismissing it from their callbacks. Login has two stages: the client success
 * callback does nothing, and the stored post-login action runs only when the server link raises
 * its success event, which the constructor subscribes to. The class also decides whether the
 * connect reward is offered and counts declines toward that threshold. It picks which social
 * dialog to show at app start from counters, a timestamp and a type history kept in PlayerPrefs,
 * and builds the leaderboard controller for a level.
 */
using System;
using Belsavel.Core;
using Belsavel.Social;
using UnityEngine;
using Belsavel.UI;
using Belsavel.Energy;
using S8Debug;
using S8Aop;
using Belsavel.Core.GameContext;

using System.Linq;
using System.Collections.Generic;


using Belsavel.Levels;
using Belsavel.Puzzle;

namespace Belsavel.Game {
public class AppFacebookHelper  {
  /// <summary>
  /// Lazily created on first access, so the constructor's event subscriptions exist only from then
  /// on; server login or logout events raised earlier reach no handler here.
  /// </summary>
  private static AppFacebookHelper _instance;

  public static AppFacebookHelper Instance {
    get { 
      if (_instance == null) {
        _instance = new AppFacebookHelper();
      }
      return _instance;
    }
  }

  /// <summary>
  /// Replaced by each Login call and run by the server success handler, so a second Login before
  /// the server answers replaces the first action.
  /// </summary>
  private Action _postLoginSuccessAction;

  public AppFacebookHelper() {
    // These are static events, so each instance that gets built adds its own handlers; the
    // Instance property builds only one.
    FBLoginLinker.OnServerFBLoginSuccess += Storm8FBLoginSuccess;
    FBLoginLinker.OnServerFBLoginFailed += Storm8FBLoginFailure;
    FBLogoutLinker.OnServerFBLogoutSuccess += Storm8FBLogoutSuccess;
    FBLogoutLinker.OnServerFBLogoutFailed += Storm8FBLogoutFailure;
  }
  
  public void Login(Action postLoginSuccessAction = null) {
    // The spinner appears only when not yet connected, but every success and failure handler still
    // calls Dismiss.
    if(!Singleton<FacebookHelper>.Instance.IsConnected) {
      ProcessingViewController.Present(new ProcessingViewController("ProcessingViewDialog"), ViewPresentation.Immediate);
    }
    // With no action given, a successful login shows the connect-success dialog with its reward
    // state.
    if(postLoginSuccessAction == null) {
      _postLoginSuccessAction = ShowFBConnectSuccess;
    } else {
      _postLoginSuccessAction = postLoginSuccessAction;
    }
    // The client success callback is empty; completion waits for the server event handled in
    // Storm8FBLoginSuccess.
    Singleton<FacebookHelper>.Instance.Login(FBLoginSuccess, FBLoginFailure);
  }

  public void Logout() {
    // Same pattern as Login: the spinner appears only when there is a session to end, and the
    // server logout event dismisses it.
    if(Singleton<FacebookHelper>.Instance.IsConnected) {
      ProcessingViewController.Present(new ProcessingViewController("ProcessingViewDialog"), ViewPresentation.Immediate);
    }
    Singleton<FacebookHelper>.Instance.Logout(FBLogoutSuccess, FBLogoutFailure);
  }

  public void Invite() {
    ProcessingViewController.Present(new ProcessingViewController("ProcessingViewDialog"), ViewPresentation.Immediate);
    // The last callback is the login-failure handler, so that path dismisses the spinner and shows
    // the connect-failure dialog.
    Singleton<FacebookHelper>.Instance.AddAppRequest(Singleton<AppStrings>.Instance.StringForKey("FB_CONNECT:INVITE_FRIENDS_MESSAGE"), null, Singleton<AppStrings>.Instance.StringForKey("FB_CONNECT:HEADER:INVITE_FRIENDS"), null, AddAppRequestSuccess, AddAppRequestFailed, FBLoginFailure);
  }

  void AddAppRequestSuccess(string requestId, List<string> recipients) {
    ProcessingViewController.Dismiss();
  }

  void AddAppRequestFailed(string message) {
    ProcessingViewController.Dismiss();
  }

  /// <summary>
  /// PlayerPrefs keys for the app-start counters, the last display time and the recent dialog type
  /// history.
  /// </summary>
  private static string _FB_CONNECT_LAST_SHOWING_INTERVAL_KEY = "FBConnectLastShowingInterval";
  private static string _APP_START_TYPE_HISTORY_KEY = "AppStartTypeHistory";
  private static string _APP_START_LAST_TIME_KEY = "AppStartLastTime";
  private static string _APP_START_LAST_SHOWING_INTERVAL_KEY = "AppStartLastShowingInterval";

  #region facebook login helpers
  private void FBLoginSuccess(FBUserProfile profile) {
    // done in Belsavel success callback
  }

  private void FBLoginFailure(string message) {
    HandleLoginFailure();
  }

  /// <summary>
  /// The request ids passed by the server are ignored; only the spinner is dismissed and the stored
  /// action is run.
  /// </summary>
  void Storm8FBLoginSuccess(string[] _appRequestIds) {
    ProcessingViewController.Dismiss();
    _postLoginSuccessAction();
  }

  void ShowFBConnectSuccess() {
    FBConnectSuccessViewController controller = new FBConnectSuccessViewController();
    controller.showRewards = ShouldAwardLoginIncentive();
    controller.rewardAmount = Singleton<AppConstants>.Instance.FacebookInitialLoginBonusFavor();
    FBConnectSuccessViewController.Present(controller, ViewPresentation.Immediate);
  }

  /// <summary>
  /// The server rejected the login, so the client session is logged out with empty callbacks, and
  /// the spinner is dismissed by HandleLoginFailure instead.
  /// </summary>
  void Storm8FBLoginFailure(Belsavel.Core.API.ErrorMessage error) {
    Singleton<FacebookHelper>.Instance.Logout(
      delegate {}, 
      delegate(string message) { });
    HandleLoginFailure();
  }

  /// <summary>
  /// Left empty because the server logout event dismisses the spinner.
  /// </summary>
  private void FBLogoutSuccess () {
  }

  private void FBLogoutFailure(string message) {
    ProcessingViewController.Dismiss();
  }

  void Storm8FBLogoutSuccess() {
    ProcessingViewController.Dismiss();
  }

  void Storm8FBLogoutFailure(Belsavel.Core.API.ErrorMessage error) {
    ProcessingViewController.Dismiss();
  }

  /// <summary>
  /// Shared by the client and server failure paths, so both end with the spinner gone and the
  /// failure dialog queued.
  /// </summary>
  void HandleLoginFailure() {
    ProcessingViewController.Dismiss();
    FBConnectFailureViewController.Present(new FBConnectFailureViewController(), ViewPresentation.Immediate);
  }
  #endregion

  /// <summary>
  /// True only when not connected, FacebookHelper still allows the incentive, and declines have
  /// reached the threshold; with threshold 2, one decline gives false and two give true.
  /// </summary>
  public bool ShouldAwardLoginIncentive() {
    // user already logged into fb
    if(Singleton<FacebookHelper>.Instance.IsConnected) {
      return false;
    }

    // user already saw the incentive
    if(!Singleton<FacebookHelper>.Instance.ShouldAwardLoginIncentive()) {
      return false;
    }

    int threshold = Singleton<AppConstants>.Instance.FacebookDialogConstants.incentivizationThreshold;
    int numDeclines = Singleton<AppUserInfo>.Instance.NumberOfTimesDeclinedFBConnect;
    if(numDeclines < threshold) {
      // doesnt meet number of times user has declined to connect to facebook
      return false;
    }

    return true;
  }

  /// <summary>
  /// Unknown item ids are ignored; otherwise energy grows by bonusAmount times quantity, so a bonus
  /// of 1 with quantity 3 adds 3.
  /// </summary>
  public void ReceivedGift(int itemId, int quantity) {
    AppItemMessage item = Singleton<AppItemList>.Instance.LoadById(itemId);

    if(item == null) {
      return;
    }
      
    Singleton<EnergyManager>.Instance.AddToEnergy((int)item.bonusAmount * quantity, false);
  }

  public string MyName() {
    return Singleton<UserInfo>.Instance.Name;
  }

  /// <summary>
  /// Each of these message getters fills the localized format string's {0} with the player's name.
  /// </summary>
  public string SendGiftMessageText() {
    return string.Format(Singleton<AppStrings>.Instance.StringForKey("FB_DIALOG:SEND_GIFT_MESSAGE"), MyName());
  }

  public string SendRequestMessageText() {
    return string.Format(Singleton<AppStrings>.Instance.StringForKey("FB_DIALOG:SEND_REQUEST_MESSAGE"), MyName());
  }

  public string AcceptAndResendGiftMessageText() {
    return string.Format(Singleton<AppStrings>.Instance.StringForKey("FB_DIALOG:ACCEPT_AND_RESEND_GIFT_MESSAGE"), MyName());
  }

  public string AcceptRequestMessageText() {
    return string.Format(Singleton<AppStrings>.Instance.StringForKey("FB_DIALOG:ACCEPT_REQUEST_MESSAGE"), MyName());
  }

  /// <summary>
  /// Declines are counted only while the incentive is still available, so they stop once
  /// FacebookHelper no longer offers it.
  /// </summary>
  public void DeclinedToConnectToFacebook() {
    if(!Singleton<FacebookHelper>.Instance.ShouldAwardLoginIncentive()) {
      // incentive not triggered
      return;
    }
    Singleton<AppUserInfo>.Instance.NumberOfTimesDeclinedFBConnect += 1;
  }

  public void ShowAppStartDialog() {
    if(Singleton<FacebookHelper>.Instance.IsConnected) {
      ShowFBConnectedAppStartDialog();
    } else {
      ShowNonFBConnectedAppStartDialog();
    }
  }

  /// <summary>
  /// The counter wraps modulo dialogInterval; with an interval of 3 the stored value goes 1, 2, 0,
  /// and the dialog shows on the start that reaches 3, which is every third start.
  /// </summary>
  void ShowNonFBConnectedAppStartDialog() {
    int dialogInterval = Singleton<AppConstants>.Instance.FacebookDialogConstants.connectDialogInterval;
    int currentInterval = PlayerPrefs.GetInt(_FB_CONNECT_LAST_SHOWING_INTERVAL_KEY) + 1;
    PlayerPrefs.SetInt(_FB_CONNECT_LAST_SHOWING_INTERVAL_KEY, currentInterval % dialogInterval);
    if(dialogInterval == currentInterval) {
      SocialDialogHelper.ShowDialogWithType(SocialDialogType.FBConnect, ViewPresentation.Background);
    }
  }

  void ShowFBConnectedAppStartDialog() {
    int popupInterval = Singleton<AppConstants>.Instance.FacebookDialogConstants.appStartPopupInterval;
    int inboxInterval = Singleton<AppConstants>.Instance.FacebookDialogConstants.appStartInboxInterval;
    int inboxMinMessages = Singleton<AppConstants>.Instance.FacebookDialogConstants.appStartInboxMinMessages;
    // The counter is advanced and saved before the show check, so a start that shows nothing still
    // counts toward the next popup.
    int currentInterval = PlayerPrefs.GetInt(_APP_START_LAST_SHOWING_INTERVAL_KEY) + 1;
    PlayerPrefs.SetInt(_APP_START_LAST_SHOWING_INTERVAL_KEY, currentInterval % popupInterval);

    long lastDisplayTime = PlayerPrefsX.GetLong(_APP_START_LAST_TIME_KEY);
    // Shows when the counter reaches popupInterval or when appStartPopupTime seconds have passed
    // since the last display.
    if(!ShouldShowFBConnectedAppStartDialog(currentInterval, lastDisplayTime)) {
      return;
    }

    EnergyManager energyManager = Singleton<EnergyManager>.Instance;
    // Holds the types of the most recent app-start dialogs, oldest first, capped at inboxInterval
    // entries.
    int[] dialogHistory = PlayerPrefsX.GetIntArray(_APP_START_TYPE_HISTORY_KEY);
    List<int> dialogHistoryList = new List<int>();
    dialogHistoryList.AddRange(dialogHistory);
    // Invite is the default, and SendLives replaces it when invites are disabled; an empty history
    // keeps this default.
    SocialDialogType dialogType = SocialDialogType.Invite;

    // If invites are disabled, show send lives instead
    if(Singleton<AppConstants>.Instance.DisableFBInvites) {
      dialogType = SocialDialogType.SendLives;
    }
    // Check inbox
    if(dialogHistoryList.Count > 0) {
      List<ReceivedRequestMessage> receivedRequests = Singleton<FBGiftingModel>.Instance.RequestEntries();
      List<GiftMessage> resendGifts = Singleton<FBGiftingModel>.Instance.AcceptAndResendGiftEntries();
      // Inbox wins when it is not in the recent history, requests plus resendable gifts reach
      // inboxMinMessages, and either energy is below max or at least one request is waiting.
      if (!dialogHistoryList.Contains((int)SocialDialogType.Inbox) && ((receivedRequests.Count + resendGifts.Count) >= inboxMinMessages)
          && (energyManager.Energy() < energyManager.MaxEnergy() || receivedRequests.Count > 0)) {
        dialogType = SocialDialogType.Inbox;
      } else {
        // Scans newest to oldest and skips Inbox entries; reaching SendLives first repeats
        // SendLives, and reaching Dailies first keeps the default. For example, the history
        // Invite, SendLives, Inbox yields SendLives.
        for(int i = dialogHistoryList.Count - 1; i >= 0; i--) {
          if(dialogHistoryList[i] == (int)SocialDialogType.Inbox) {
            continue;
          } 

          if (dialogHistoryList[i] == (int)SocialDialogType.SendLives) {
            dialogType = SocialDialogType.SendLives;
            break;
          }

          if (dialogHistoryList[i] == (int)SocialDialogType.Dailies) {
            break;
          }
        }
      }
    }

    // Whether we have an inbox or invite dialog, we can show it as a popup
    SocialDialogHelper.ShowDialogWithType(dialogType, ViewPresentation.Background);
    // Appends the chosen type and drops the oldest entries; with inboxInterval 3, the history A,
    // B, C plus D becomes B, C, D.
    dialogHistoryList.Add((int)dialogType);
    while(dialogHistoryList.Count > inboxInterval) {
      dialogHistoryList.RemoveAt(0);
    }
    PlayerPrefsX.SetLong( _APP_START_LAST_TIME_KEY, TimeUtils.UnixTime);
    PlayerPrefsX.SetIntArray(_APP_START_TYPE_HISTORY_KEY, dialogHistoryList.ToArray());
  }

  /// <summary>
  /// The first argument is the incremented counter before the modulo, so it can equal
  /// popupInterval. With popupTime 86400, a last display at 1000 shows again once UnixTime reaches
  /// 87400.
  /// </summary>
  bool ShouldShowFBConnectedAppStartDialog(int lastShownInterval, long lastShownTime) {
    int popupInterval = Singleton<AppConstants>.Instance.FacebookDialogConstants.appStartPopupInterval;
    int popupTime = Singleton<AppConstants>.Instance.FacebookDialogConstants.appStartPopupTime;

    if(lastShownInterval == popupInterval) {
      return true;
    }

    if(lastShownTime + popupTime <= TimeUtils.UnixTime) {
      return true;
    }

    return false;
  }

  public void SetupLeaderboard(LevelsLeaderboardView leaderboardView, int levelId) {
    ILevelsLeaderboardLevelMessage levelMessage = Singleton<LevelsLeaderboard>.Instance.LeaderboardForLevel(levelId);

    int myScore = 0;
    ILevelProgressMessage progress = Singleton<PuzzleLevelProgressDictionary>.Instance.LevelProgressForLevel(levelId);
    if(progress != null) {
      // A level with no saved progress reports a score of 0.
      myScore = progress.LevelProgress.highScore;
    }

    string myPrefabName = null;
    string friendPrefabName = null;
    Vector2 cellSize = Vector2.zero;
    // Landscape and portrait use different cell prefabs and cell sizes.
    if(DeviceUtils.IsGameLandscapeOrientation()) {
      myPrefabName = "LeaderboardMeLandscape";
      friendPrefabName = "LeaderboardFriendLandscape";
      cellSize = new Vector2(320, 160);
    } else {
      myPrefabName = "LeaderboardMe";
      friendPrefabName = "LeaderboardFriend";
      cellSize = new Vector2(185, 184);
    }

    LevelsLeaderboardController controller = new LevelsLeaderboardController();
    controller.myScore = myScore;
    controller.friendPrefabName = friendPrefabName;
    controller.myPrefabName = myPrefabName;
    // When the level has no leaderboard entry, the controller gets a null level message.
    controller.levelMessage = levelMessage == null ? null : levelMessage.LevelMessage;
    controller.giftItemId = Singleton<AppConstants>.Instance.GiftItemId();
    controller.giftMessage = SendGiftMessageText();
    controller.giftDialogTitle = Singleton<AppStrings>.Instance.StringForKey("FB_DIALOG:SEND_GIFT_DIALOG_TITLE");
    controller.cellSize = cellSize;
    controller.fbAction = delegate {
      // Going through Login adds the processing spinner and the default post-login action.
      Login();// delegate to the local Login so we can relay the showproceesingview stuff
    };
    controller.showFBRewardView = ShouldAwardLoginIncentive();
    controller.fbReward = Singleton<AppConstants>.Instance.FacebookInitialLoginBonusFavor();

    // Called after every field is set, so Initialize sees the complete configuration.
    controller.Initialize();

    leaderboardView.Configure(controller);
  }

}
}
