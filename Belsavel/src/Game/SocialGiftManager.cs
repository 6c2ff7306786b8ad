using System.Collections.Generic;
using Belsavel.Core;

namespace Belsavel.Game
{
	/// <summary>
	/// Counts the gifts the player redeemed today (since local midnight) against the daily limit
	/// of the app constants. Redemption times are kept on the device.
	/// </summary>
	public class SocialGiftManager : Singleton<SocialGiftManager>
	{
		private const string _GIFT_REDEMPTION_TIMES_KEY = "SocialGiftRedemptionTimes";

		/// <summary>
		/// A limit of 0 or less sets no limit.
		/// </summary>
		public bool RedeemedMaxGiftsToday()
		{
			int maxGifts = Singleton<AppConstants>.Instance.Data.maxGiftsAcceptedPerDay;
			return maxGifts > 0 && RedemptionTimesToday().Count >= maxGifts;
		}

		/// <summary>
		/// Only today's times are kept, so the stored list never grows past one day.
		/// </summary>
		public void SaveGiftRedemptionTime(int unixTime)
		{
			List<int> times = RedemptionTimesToday();
			times.Add(unixTime);
			PlayerPrefsX.SetIntArray(_GIFT_REDEMPTION_TIMES_KEY, times.ToArray());
		}

		private List<int> RedemptionTimesToday()
		{
			long midnight = TimeUtils.LocalPreviousMidnightTime;
			List<int> times = new List<int>(PlayerPrefsX.GetIntArray(_GIFT_REDEMPTION_TIMES_KEY));
			times.RemoveAll(time => time < midnight);
			return times;
		}
	}
}
