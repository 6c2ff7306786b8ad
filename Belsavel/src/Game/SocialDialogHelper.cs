/*
 * Opens the game's social dialogs by type. ShowDialogWithType builds and presents the matching
 * controller. For the two lives dialogs it gives SocialController a loadData callback, which fills
 * the given list with friends sorted by full name. It also gives a sendAction callback, which
 * sends requests or gifts to the chosen Facebook user ids.
 */
using System;
using System.Collections.Generic;
using Belsavel.Core.GameContext;
using Belsavel.Social;
using Belsavel.UI;

namespace Belsavel.Game
{
	
	public class SocialDialogHelper
	{	
		static void ShowAskForLivesDialog(ViewPresentation presentationType)
		{
			SocialController sc = new SocialController();
			sc.prefabName = "RequestLivesDialog";
			sc.landscapePrefabName = "RequestLivesDialogLandscape";
			// Appends to the list passed in, with 50 given to RequestableFriends. It then sorts
			// the list in place by Fullname using culture-sensitive string comparison.
			sc.loadData = delegate (List<IFBUserProfile> requestableFriends) {
				requestableFriends.AddRange(Belsavel.Core.GameContext.FacebookFriendsPlayingGame.Instance.RequestableFriends(50));
				requestableFriends.Sort(delegate(IFBUserProfile x, IFBUserProfile y) {
					return x.Fullname.CompareTo(y.Fullname);
				});
			};
			// Requests carry the gift item id, the request message text and a localized dialog
			// title.
			sc.sendAction = delegate (List<string> fbuids) { 
				Belsavel.Social.FBGiftingModel.Instance.SendRequests(fbuids, 0, AppConstants.Instance.GiftItemId(), AppFacebookHelper.Instance.SendRequestMessageText(), Belsavel.Core.AppStrings.Instance.StringForKey("FB_DIALOG:SEND_REQUEST_DIALOG_TITLE")); 
			};	
			SocialController.Present(sc, presentationType);
		}
		
		static void ShowSendLivesDialog(ViewPresentation presentationType)
		{
			SocialController sc = new SocialController();
			sc.prefabName = "SendLivesDialog";
			sc.landscapePrefabName = "SendLivesDialogLandscape";
			// Loads the same way as the ask dialog, but from GiftableFriends.
			sc.loadData = delegate (List<IFBUserProfile> giftableFriends) {
				giftableFriends.AddRange(Belsavel.Core.GameContext.FacebookFriendsPlayingGame.Instance.GiftableFriends(50));
				giftableFriends.Sort(delegate(IFBUserProfile x, IFBUserProfile y) {
					return x.Fullname.CompareTo(y.Fullname);
				});
			};
			// Gifts go through SendGift instead of SendRequests, with the gift message text and
			// title.
			sc.sendAction = delegate (List<string> fbuids) { 
				Belsavel.Social.FBGiftingModel.Instance.SendGift(fbuids, AppConstants.Instance.GiftItemId(), AppFacebookHelper.Instance.SendGiftMessageText(), Belsavel.Core.AppStrings.Instance.StringForKey("FB_DIALOG:SEND_GIFT_DIALOG_TITLE"));
			};
			SocialController.Present(sc, presentationType);
		}

		public static void ShowDialogWithType(SocialDialogType type, ViewPresentation presentationType)
		{
			// A type with no case here opens nothing.
			switch (type) {
			case SocialDialogType.FBConnect:
				// Whether rewards show is decided by ShouldAwardLoginIncentive, and the amount
				// shown is the initial-login favor bonus.
				FBLoginViewController bc = new FBLoginViewController();
				bc.showRewards = AppFacebookHelper.Instance.ShouldAwardLoginIncentive();
				bc.rewardAmount = AppConstants.Instance.FacebookInitialLoginBonusFavor();
				FBLoginViewController.Present(bc, presentationType);
				break;
			case SocialDialogType.Inbox:
				InboxController inboxController = new InboxController();
				inboxController.maxRowsToDisplay = AppConstants.Instance.FacebookDialogConstants.maxInboxMessages;
				InboxController.Present(inboxController, presentationType);
				break;
			case SocialDialogType.Invite:
				InviteIntroDialogController.Present(new InviteIntroDialogController(), presentationType);
				break;
			case SocialDialogType.SendLives:
				ShowSendLivesDialog(presentationType);
				break;
			case SocialDialogType.AskForLives:
				ShowAskForLivesDialog(presentationType);
				break;
			}
		}
	}
}
