/*
 * Holds one inbox row's sender and message ids and carries out its action through the gifting
 * model: a gift is accepted and a life sent back, a request is accepted.
 */
using Belsavel.Core;
using Belsavel.Core.GameContext;
using Belsavel.Energy;
using Belsavel.Social;
using Belsavel.UI;

using System.Collections.Generic;

namespace Belsavel.Game
{
	public class InboxRowController
	{
		public string fbuid;
		public bool isRequest;
		public string senderName;
		public string giftId;
		public string requestId;
		
		public InboxRowController()
		{
		}
		
		/// <summary>
		/// Refuses with a failure message when energy is already at maximum or today's redemption
		/// limit is reached. Otherwise it records the redemption time as Unix seconds and hands the
		/// single giftId to AcceptAndResendGifts.
		/// </summary>
		public void AcceptAndSend()
		{
			EnergyManager em = EnergyManager.Instance;
			if (em.Energy() >= em.MaxEnergy()) 
			{
				MessageViewController.Present(new MessageViewController(
					AppStrings.Instance.StringForKey("DIALOG:HEADER_FAILURE"),
					AppStrings.Instance.StringForKey("INBOX:ALREADY_AT_MAX_ENERGY")), ViewPresentation.Immediate);
				return;
			}
			
			else if (SocialGiftManager.Instance.RedeemedMaxGiftsToday()) 
			{
				MessageViewController.Present(new MessageViewController(
					AppStrings.Instance.StringForKey("DIALOG:HEADER_FAILURE"),
					AppStrings.Instance.StringForKey("INBOX:REACHED_GIFT_REDEMPTION_LIMIT")), ViewPresentation.Immediate);
				return;
			}

			SocialGiftManager.Instance.SaveGiftRedemptionTime((int) TimeUtils.UnixTime);
			List<string> entryIds = new List<string>();
			entryIds.Add(giftId);
			FBGiftingModel.Instance.AcceptAndResendGifts(entryIds, AppFacebookHelper.Instance.ReceivedGift, AppFacebookHelper.Instance.AcceptAndResendGiftMessageText(), AppStrings.Instance.StringForKey("FB_DIALOG:ACCEPT_AND_RESEND_DIALOG_TITLE"), null);
		}
		
		/// <summary>
		/// The model takes a list, so the one requestId is wrapped in a one-element list.
		/// </summary>
		public void AcceptRequest()
		{
			List<string> fbEntryIds = new List<string>();
			fbEntryIds.Add(requestId);
			FBGiftingModel.Instance.AcceptRequests(fbEntryIds, AppFacebookHelper.Instance.AcceptRequestMessageText(), AppStrings.Instance.StringForKey("FB_DIALOG:ACCEPT_REQUEST_DIALOG_TITLE"));
		}
	}
}
