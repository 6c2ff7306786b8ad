/*
 * Base class for tracking payloads. Send forwards the payload to its tracker and does nothing when
 * no tracker is set.
 */
namespace Belsavel.S8Log {
	public abstract class S8LogTrackData {
		#region properties

		public S8LogTracker Tracker { get; set; }

		#endregion

		protected S8LogTrackData() {
		}

		public void Send() {
			if(Tracker != null) {
				Tracker.LogWithTrackData(this);
			}
		}
	}
}
