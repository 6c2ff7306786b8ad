/*
 * Receives the result of an API request. Both the success and error callbacks get the request and
 * its ResponseMessage.
 */
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.API
{
	public interface IAPIRequestObserver
	{
		void OnAPIRequestSuccess(IAPIRequest request, ResponseMessage response);
		void OnAPIRequestError(IAPIRequest request, ResponseMessage response);
	}
}
