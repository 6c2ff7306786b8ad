/*
 * Data for one local notification: message text, header, integer type and time remaining.
 */
using System;

namespace Belsavel.Core
{
	public interface ILocalNotification
	{
		string NotificationMessage { get; }
		int TimeRemaining { get; }
		string Header { get; } // iOS-specific
		int Type { get; }
	}
}
