/*
 * Wraps the user info model so that setting the hints flag or the Facebook-decline count writes
 * the stored value and then raises a change event.
 */
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.Game.ChangeEvents;

namespace Belsavel.Game
{
	public class AppUserInfo : Belsavel.Core.GameContextModel<AppUserInfoMessage, AppUserInfo> 
	{
		public bool HintsEnabled {
			get { return Data.PuzzleUserInfo.isHintsEnabled; }
			set {
				Data.PuzzleUserInfo.isHintsEnabled = value;

				// The event fires on every set, even when the value is unchanged, and carries the
				// flag just stored.
				PuzzleHintsChangeEventMessage e = new PuzzleHintsChangeEventMessage();
				e.hintsEnabled = Data.PuzzleUserInfo.isHintsEnabled;
				e.QueueEvent();
			}
		}

		public int NumberOfTimesDeclinedFBConnect {
			get { return Data.numberOfTimesDeclinedFBConnect; }
			set {
				Data.numberOfTimesDeclinedFBConnect = value;
				
				// Nothing is set on this event, so listeners get the new count only through this
				// property.
				DeclinedFBConnectChangeEventMessage e = new DeclinedFBConnectChangeEventMessage();
				ChangeEventController.Instance.AddChangeEvent(e);
			}
		}
	}
}
