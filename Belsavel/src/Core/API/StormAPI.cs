/*
 * Sends protobuf API requests over HTTP and reports each outcome through static events and an
 * optional per-request observer. PerformRequest passes blocking calls through a queue, lets the
 * change-event controller attach pending change events, then starts a Request<T> coroutine. Submit
 * posts the serialized message, HandleResponse classifies the reply, and the Notify methods
 * deserialize model data on a worker thread before handing callbacks to ThreadEventProcessor. Init
 * must run and ceController must be assigned before the first request. sessionToken is shared
 * state: SessionMessage writes it from responses and each new RequestMessage copies it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using ProtoBuf;
using Belsavel.Core.API;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;
using Belsavel.Core.GameContext;
using Belsavel.Core.Initialization;

namespace Belsavel.Core.API {
public class StormAPI : Singleton<StormAPI> {
	public delegate void APIRequestCallback(IAPIRequest request, ResponseMessage response);
	/// <summary>
	/// Starting with an empty delegate lets the events be raised with no subscribers.
	/// </summary>
	public static event APIRequestCallback OnAPIRequestSuccess = delegate { };
	public static event APIRequestCallback OnAPIRequestError = delegate { };
	
	public delegate void SyncErrorCallback(IAPIRequest request, ResponseMessage response);
	public static event SyncErrorCallback OnSyncError = delegate { };
		
	public string sessionToken = null;
	
	public ChangeEventController ceController;
	
	protected string uri;
	protected string host;
	private BlockingCallQueue _blockingCallsQueue;
		
	public StormAPI() {}
		
	public bool IsLoggedIn {
		get {
			return !string.IsNullOrEmpty(sessionToken);
		}
	}
		
	public void Init() {
		uri = AppConfig.Instance.ApiConnectUrl;
		host = AppConfig.Instance.Host;
		_blockingCallsQueue = new BlockingCallQueue();
	}
		
	public void PerformRequest<T>() where T : IAPIRequest, new() {
		T requestMessage = new T();
		PerformRequest(requestMessage);
	}
		
	public void PerformRequest<T>(IAPIRequestObserver observer) where T : IAPIRequest, new() {
		T requestMessage = new T();
		PerformRequest(requestMessage, observer);
	}
	
	public void PerformRequest<T>(T requestMessage) where T : IAPIRequest {
		PerformRequest(requestMessage, null);
	}
	
	public void PerformRequest<T>(T requestMessage, IAPIRequestObserver observer) where T : IAPIRequest {
		
		// A blocking call that arrives while another is in progress is queued with its observer
		// and returns before any change events are attached or anything is sent.
		if (requestMessage.RequestMessage.IsBlockingCall) {
			if (_blockingCallsQueue.BlockingCallInProgress) {
				_blockingCallsQueue.Enqueue(requestMessage, observer);
				return;
			}
			
			_blockingCallsQueue.BlockingCallInProgress = true;
		}
		
		// Runs before the request is built, so the attached change events are part of the
		// serialized body.
		ceController.PiggybackChangeEventsOntoRequestMessage(requestMessage);
		
		Request<T> httpRequest = new Request<T>(uri, host, requestMessage, observer);
		StartCoroutine(httpRequest.Submit());
	}
	
	class Request<T> where T : IAPIRequest
	{
		private IAPIRequestObserver _observer;
		
		protected Request() {}
		
		public Request(string url, string host, T message) : this(url, host, message, null) {}
		
		public Request(string url, string host, T message, IAPIRequestObserver observer) : this()
		{
			Url = url;
			Host = host;
			Message = message;
			_observer = observer;
		}
		
		public string Url { get; private set; }
		
		public string Host { get; private set; }
		
		public float StartTime { get; private set; }
		
		public IHttpRequest httpRequest { get; private set; }
		
		public T Message {get; private set; }
		
		public bool Synchronous { get; private set; }
		
		public IEnumerator Submit()
		{
			string contentType = "application/x-protobuf";
			// For example, a LoginMessage posts to uri +
			// "?messageType=Belsavel.Core.API.LoginMessage".
			string messageType = this.Message.GetType().FullName;
			string url = this.Url + "?messageType=" + messageType;

			var headers = new Dictionary<string, string>()
			{
				{"Content-Type", contentType},
				{"Accept", contentType},
			};
			
			// Both transports get a 10-second connection timeout; the synchronous one allows 3
			// seconds per stream operation, the asynchronous one 20.
			if (this.Synchronous)
			{
				this.httpRequest = new HttpSynchronousRequest(
					url, 
					this.Host, 
					this.Message.Serialize(),
					headers,
					10, /* ConnectionTimeout */
					3 /* StreamTimeout */);
			}
			else
			{
				this.httpRequest = new HttpAsynchronousRequest(
					url, 
					this.Host, 
					this.Message.Serialize(),
					headers,
					10, /* ConnectionTimeout */
					20 /* StreamTimeout */);
			}
			
			StartTime = TimeUtils.UnixTime;
			this.httpRequest.Start();
			
			// Yields the transport's Current once per frame until it reports completion; the
			// synchronous transport finishes inside Start, so this loop exits at once.
			while (this.httpRequest.MoveNext())
			{
				yield return this.httpRequest.Current;
			}
			
			HandleResponse();
			
			// Comes after HandleResponse because disposing closes the byte stream that
			// HandleResponse reads.
			this.httpRequest.Dispose();
		}
		
		private void HandleResponse()
		{
			float requestStopTime = TimeUtils.UnixTime;
			MemoryStream byteStream = httpRequest.ByteStream();

			// Checks run in order: transport failure (the code is the HTTP status, the text the
			// WebExceptionStatus name), then empty body (code 500), then undecodable body (code
			// 0). Each is reported as an error with no server response.
			if (HasConnectionError())
			{
				ErrorMessage errorMessage = new ErrorMessage(ConnectionErrorMessage(), HTTPStatusCode());
				errorMessage.errorType = ErrorMessage.ErrorType.HTTPError;
				NotifyErrorWithNoResponse(errorMessage);
				return;
			}
			
			if (byteStream.Length == 0)
			{
				ErrorMessage errorMessage = new ErrorMessage("Empty Response from Server.", 500);
				errorMessage.errorType = ErrorMessage.ErrorType.UnknownResponse;
				NotifyErrorWithNoResponse(errorMessage);
				return;
			}
			
			ResponseMessage responseMessage = new ResponseMessage();
			responseMessage.startTime = StartTime;
			responseMessage.endTime = requestStopTime;

			try
			{
				responseMessage.Deserialize(byteStream);
			}
			catch (ProtoException protoException)
			{
				ErrorMessage errorMessage = new ErrorMessage(protoException.Message);
				errorMessage.errorType = ErrorMessage.ErrorType.UnknownResponse;
				NotifyErrorWithNoResponse(errorMessage);
				return;
			}
			
			// Only at this point does the server's own success flag decide between the two paths.
			if (responseMessage.HasError)
			{
				NotifyError(responseMessage);
			}
			else
			{
				NotifySuccess(responseMessage);				
			}
		}
		
		private void NotifySuccess(ResponseMessage responseMessage)
		{
			ThreadEventProcessor tProcessor = Singleton<ThreadEventProcessor>.Instance;
			
			// Model deserialization runs off the calling thread; the callbacks are queued to
			// ThreadEventProcessor rather than raised from the worker thread.
			Thread thread = new Thread(() =>
			{
				responseMessage.deserializedModelMessages = 
					GameContextController.DeserializeProtobufMessages(responseMessage.modelKeys, responseMessage.modelValues);
				
				// Order per response: OnSyncError when clearLocalData is set, then the static
				// event, then the observer if one was given.
				tProcessor.AddAction(() => {
					if (responseMessage.callResult.clearLocalData) {
						OnSyncError(Message, responseMessage);
					}				
					
					OnAPIRequestSuccess(Message, responseMessage);
					
					if (_observer != null)
						_observer.OnAPIRequestSuccess(Message, responseMessage);
				});
			});
			thread.Start();
		}
		
		private void NotifyErrorWithNoResponse(ErrorMessage errorMessage)
		{
			// Wraps the error in a ResponseMessage whose callResult has success false, so
			// listeners receive the same shape as a server-reported failure.
			ResponseMessage responseMessage = new ResponseMessage(errorMessage);
			NotifyError(responseMessage);
		}
		
		private void NotifyError(ResponseMessage responseMessage){
			ThreadEventProcessor tProcessor = Singleton<ThreadEventProcessor>.Instance;
			
			Thread thread = new Thread(() =>
			{
				responseMessage.deserializedModelMessages =
					GameContextController.DeserializeProtobufMessages(responseMessage.modelKeys, responseMessage.modelValues);
				
				tProcessor.AddAction(() => {
					if (responseMessage.callResult.clearLocalData) {
						OnSyncError(Message, responseMessage);
					}				
					
					OnAPIRequestError(Message, responseMessage);
						
					if (_observer != null)
						_observer.OnAPIRequestError(Message, responseMessage);
				});
			});
			thread.Start();
		}
		
		public int HTTPStatusCode() {
			return httpRequest.StatusCode();
		}
		
		public bool HasConnectionError() {
			return httpRequest.HasError();
		}
		
		public string ConnectionErrorMessage() {
			return httpRequest.ErrorMessage();
		}
	}
}
}
