/*
 * Holds the fields of one in-app purchase tracking event. S8LogIAPTracker reads them in a fixed
 * order to build a log row, treating null strings as empty and joining PackagesSurfaced with
 * commas.
 */
namespace Belsavel.S8Log {
	public class S8LogIAPTrackData : S8LogTrackData {
		#region properties

		public string Channel { get; set; }

		public string ChannelContext { get; set; }
		
		public string ViewName { get; set; }

		public string Action { get; set; }

		public string Status { get; set; }

		public string ViewDetail { get; set; }

		public System.Collections.Generic.List<string> PackagesSurfaced { get; set; }

		public int ItemId { get; set; }

		public string PackageName { get; set; }

		public int CurrencyCost { get; set; }
		
		public string ErrorInfo { get; set; }

		public bool IsFunnelStart { get; set; }

		#endregion
	}
}
