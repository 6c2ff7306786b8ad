using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Energy;

namespace Belsavel.Game
{
	/// <summary>
	/// The game's constants, read from the "AppConstants" entry of the game context (the shared part
	/// is read by SharedConstants from the same entry). It gives the EnergyManager its regeneration
	/// interval and step.
	/// </summary>
	public class AppConstants : GameContextModel<AppConstantsMessage, AppConstants>, IEnergyDataSource
	{
		public int EnergyRecoveryTime()
		{
			return Data.energyRecoveryTime;
		}

		public int EnergyIncrement()
		{
			return Data.energyIncrement;
		}

		public int EnergyRefillItemId
		{
			get { return Data.energyRefillItemId; }
		}

		public int ExtraMovesItemId
		{
			get { return Data.extraMovesItemId; }
		}

		public int FacebookInitialLoginBonusFavor()
		{
			return Data.facebookInitialLoginBonusFavor;
		}

		public int GiftItemId()
		{
			return Data.giftItemId;
		}

		public FacebookDialogConstantsMessage FacebookDialogConstants
		{
			get { return Data.facebookDialogConstants; }
		}

		public bool DisableFBInvites
		{
			get { return Data.disableFBInvites; }
		}

		public bool DisableUpsellFBIncentivization
		{
			get { return Data.disableUpsellFBIncentivization; }
		}

		public string SaleProductId
		{
			get { return Data.saleProductId; }
		}

		public int MinPackageDownloadLevel
		{
			get { return Data.minPackageDownloadLevel; }
		}

		public int MinLevelForQuests
		{
			get { return Data.minLevelForQuests; }
		}

		public int MinLevelForReplayKit
		{
			get { return Data.minLevelForReplayKit; }
		}

		public List<string> LoadingScreenImages
		{
			get { return Data.loadingScreenImages; }
		}

		public int NewsRefreshInterval
		{
			get { return Data.newsRefreshInterval; }
		}

		public int GroupDataRefreshInterval
		{
			get { return Data.groupDataRefreshInterval; }
		}

		/// <summary>
		/// Null until the entry has arrived, as for LocalNotifications; the collector then schedules
		/// nothing.
		/// </summary>
		public LocalNotificationConstantsMessage LocalNotificationConstants
		{
			get { return Data == null ? null : Data.localNotificationConstants; }
		}

		public List<LocalNotificationMessage> LocalNotifications
		{
			get { return Data == null ? null : Data.localNotifications; }
		}
	}
}
