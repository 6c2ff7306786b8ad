/*
 * Turns in-app purchase tracking data into an ordered list of strings that matches its schema key
 * list, and remembers the last channel and channel context across events. A caller gets
 * S8LogIAPTrackData from the base CreateTrackData, fills it in and calls Send. The base tracker
 * then calls ConstructArrayWithTrackData, but only when tracking is enabled.
 */
using System;
using Belsavel.Core;
using System.Collections.Generic;
using UnityEngine;

namespace Belsavel.S8Log {
	public class S8LogIAPTracker : S8LogTracker {
		public S8LogIAPTracker() {

		}

		private const string IAP_TRACKER_META_INFO = "S8IAPTrackerMetaInfo";

		private const string IAP_CHANNEL_KEY = "LastChannel";
		private const string IAP_CHANNEL_CONTEXT_KEY = "LastChannelContext";

		/// <summary>
		/// Sticky across events: overwritten only when an event supplies a non-null value, so later
		/// events without a channel reuse the previous one.
		/// </summary>
		public string Channel {
			get;
			set;
		}

		public string ChannelContext {
			get;
			set;
		}

		public override Type TrackDataClass {
			get {
				return typeof(S8LogIAPTrackData);
			}
		}

		/// <summary>
		/// Fourteen keys, whose order must match the fourteen values built by
		/// ConstructArrayWithTrackData. A new list is built on each read.
		/// </summary>
		public override List<string> SchemaKeyArray {
			get {
				List<string> mdKeyArray = new List<string>();
				mdKeyArray.Add("Channel");
				mdKeyArray.Add("ChannelContext");
				mdKeyArray.Add("ViewName");
				mdKeyArray.Add("Action");
				mdKeyArray.Add("Status");
				mdKeyArray.Add("ViewDetail");
				mdKeyArray.Add("PackagesSurfaced");
				mdKeyArray.Add("ItemId");
				mdKeyArray.Add("PackageName"); 
				mdKeyArray.Add("CurrencyCost");
				mdKeyArray.Add("CurrencyBalance");
				mdKeyArray.Add("CurrencyType");
				mdKeyArray.Add("ErrorInfo");
                mdKeyArray.Add("IsFunnelStart");
				return mdKeyArray;
			}
		}

		public override bool UseExtendedTrackId {
			get {
				return true;
			}
		}

		public override List<string> ConstructArrayWithTrackData(S8LogTrackData trackingData) {
			// The cast throws InvalidCastException for track data of any other type.
			S8LogIAPTrackData trackData = (S8LogIAPTrackData)trackingData;

			if(trackData.Channel != null) {
				Channel = trackData.Channel;
			}

			if(trackData.ChannelContext != null) {
				ChannelContext = trackData.ChannelContext;
			}
			// The boolean is logged as "1" or "0".
			string isFunnelStart = trackData.IsFunnelStart ? "1" : "0";

			string packagesSurfaced = null;
			if(trackData.PackagesSurfaced != null) {
				// For example, ["a","b"] becomes "a,b", and an empty list gives an empty string.
				packagesSurfaced = string.Join(",", trackData.PackagesSurfaced.ToArray());
			}

			// A missing channel does not stop the event: it is logged with an empty value after a
			// debug message.
			string channel = Channel;
			if(channel == null) {
				channel = string.Empty;
				Debug.Log("Channel was not set. A funnel is missing!");
			}

			List<string> dataArray = new List<string>();
			dataArray.Add(channel);	
			dataArray.Add(ChannelContext == null ? string.Empty : ChannelContext);
			dataArray.Add(trackData.ViewName == null ? string.Empty : trackData.ViewName);
			dataArray.Add(trackData.Action == null ? string.Empty : trackData.Action);
			dataArray.Add(trackData.Status == null ? string.Empty : trackData.Status);
			dataArray.Add(trackData.ViewDetail == null ? string.Empty : trackData.ViewDetail);
			dataArray.Add(packagesSurfaced == null ? string.Empty : packagesSurfaced);
			dataArray.Add(trackData.ItemId.ToString());
			dataArray.Add(trackData.PackageName == null ? string.Empty : trackData.PackageName);
			dataArray.Add(trackData.CurrencyCost.ToString());
			// The balance is left empty while user info is not available.
			dataArray.Add(!UserInfo.Instance.IsAvailable() ? string.Empty : UserInfo.Instance.FavorAmount.ToString()); // currency balance
			dataArray.Add("Gem"); // currency type, values: Cash, Food, Energy, Gem
			dataArray.Add(trackData.ErrorInfo == null ? string.Empty : trackData.ErrorInfo);
			dataArray.Add(isFunnelStart);

			return dataArray;
		}
	}
}
