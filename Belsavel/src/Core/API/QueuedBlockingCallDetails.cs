/*
 * Pairs a request with the observer to notify about it, so both can wait in a queue as one item.
 */
namespace Belsavel.Core.API {
	class QueuedBlockingCallDetails
	{
		public IAPIRequest requestMessage;
		public IAPIRequestObserver observer;
		
		public QueuedBlockingCallDetails(IAPIRequest message, IAPIRequestObserver obs)
		{
			requestMessage = message;
			observer = obs;
		}
	}
}
