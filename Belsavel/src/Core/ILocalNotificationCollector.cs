/*
 * Returns a list of scheduled local notifications when asked.
 */
using System.Collections.Generic;

namespace Belsavel.Core
{
	public interface ILocalNotificationCollector
	{
		List<ILocalNotification> FetchScheduledLocalNotification();
	}
}
