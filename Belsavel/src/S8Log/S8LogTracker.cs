/*
 * Base class for schema-driven trackers. Subclasses supply the schema keys, payload type and row
 * builder. This class creates payloads bound to itself, and sends built rows through the shared
 * logger only when its category is set and info-enabled.
 */
using System.Collections.Generic;
using System;

namespace Belsavel.S8Log {
	public abstract class S8LogTracker {
		#region properties

        public abstract List<string> SchemaKeyArray { get; }

		public abstract bool UseExtendedTrackId { get; }

		public abstract Type TrackDataClass { get; }

		public Category category;

		#endregion

		public abstract List<string> ConstructArrayWithTrackData(S8LogTrackData trackData);

		protected 	S8LogTracker() {
		}

		public T CreateTrackData<T>() where T : S8LogTrackData {
			// Creates an instance of TrackDataClass, not of T, so the cast throws if T does not
			// match it.
			T trackData = (T)System.Activator.CreateInstance(TrackDataClass);
			trackData.Tracker = this;
			return trackData;
		}

		protected bool IsTrackingEnabled() {
			if (category == null) {
				return false;
			}
			return category.IsInfoEnabled;
		}

		protected void SendLog(List<string> logs) {
			if (category == null) {
				return;
			}

			// The row is packed together with the category's schema digest and extended-info flag
			// before being sent.
			IntPtr logMessage = Belsavel.S8Log.S8Logger.Instance.GetLogMessage(logs, category.SchemaMd5, category.UsesExtendedInfo);
			category.SendInfo(logMessage);
		}

		public void LogWithTrackData(S8LogTrackData trackingObject) {
			if(IsTrackingEnabled()) {
				SendLog(ConstructArrayWithTrackData(trackingObject));
			}
		}
	}
}
