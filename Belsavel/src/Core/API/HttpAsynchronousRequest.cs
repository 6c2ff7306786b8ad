using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;

namespace Belsavel.Core.API {
	/// <summary>
	/// Does the HTTP exchange on a worker thread. As an enumerator it goes on until the exchange is
	/// done, so a coroutine yields on it without blocking the frame.
	/// </summary>
	public class HttpAsynchronousRequest : IDisposable, IEnumerator, IHttpRequest {

		private HttpRequestState _requestState;
		private volatile bool _isCompleted;

		public HttpAsynchronousRequest(string url, string host, byte[] data, Dictionary<string,string> headers, int connectionTimeout, int streamTimeout)
		{
			_requestState = new HttpRequestState(url, host, data, headers, connectionTimeout, streamTimeout);
		}

		/// <summary>
		/// Starts the exchange and returns at once.
		/// </summary>
		public void Start()
		{
			Thread thread = new Thread(Exchange);
			thread.IsBackground = true;
			thread.Start();
		}

		private void Exchange()
		{
			// true while the request is written, false once the response is read, so an I/O failure
			// is reported as a send or a receive failure.
			bool isSend = true;
			try
			{
				if (_requestState.Request == null)
				{
					// The URL could not be parsed, so there is nothing to send.
					_requestState.ExceptionStatus = WebExceptionStatus.NameResolutionFailure;
					return;
				}

				// Zero means keep the HttpWebRequest default timeout, not an instant timeout.
				if (_requestState.ConnectionTimeout != 0)
				{
					_requestState.Request.Timeout = _requestState.ConnectionTimeout;
				}

				if (_requestState.StreamTimeout != 0)
				{
					_requestState.Request.ReadWriteTimeout = _requestState.StreamTimeout;
				}

				using (Stream streamRequest = _requestState.Request.GetRequestStream())
				{
					streamRequest.Write(_requestState.RequestData, 0, _requestState.RequestData.Length);
				}

				using (HttpWebResponse response = _requestState.Request.GetResponse() as HttpWebResponse)
				{
					isSend = false;
					using (Stream responseStream = response.GetResponseStream())
					{
						int readBytes = 0;
						do
						{
							readBytes = responseStream.Read(_requestState.ResponseBuffer, 0, _requestState.ResponseBuffer.Length);
							_requestState.ByteStream.Write(_requestState.ResponseBuffer, 0, readBytes);
						}
						while (readBytes > 0);
					}

					_requestState.ExceptionStatus = WebExceptionStatus.Success;
					_requestState.StatusCode = response.StatusCode;
				}
			}
			catch (WebException webException)
			{
				_requestState.HandleWebException(webException);
			}
			catch (IOException ioException)
			{
				_requestState.HandleIOException(ioException, isSend);
			}
			catch (Exception exception)
			{
				Debug.LogWarning("HTTP request failed: " + exception.Message);
				_requestState.ExceptionStatus = WebExceptionStatus.UnknownError;
			}
			finally
			{
				// Always marked complete, even after an error, so MoveNext returns false and the
				// waiting coroutine goes on.
				_requestState.IsCompleted = true;
				_isCompleted = true;
			}
		}

		public MemoryStream ByteStream()
		{
			return _requestState.ByteStream;
		}

		public int StatusCode()
		{
			return (int)_requestState.StatusCode;
		}

		public string ErrorMessage()
		{
			return _requestState.ExceptionStatus.ToString();
		}

		public bool HasError()
		{
			return _requestState.HasError();
		}

		public object Current
		{
			get { return null; }
		}

		/// <summary>
		/// True while the exchange is unfinished.
		/// </summary>
		public bool MoveNext()
		{
			return !_isCompleted;
		}

		public void Reset()
		{
		}

		/// <summary>
		/// Closes the collected response bytes, so read ByteStream before calling this. An exchange
		/// still running is aborted.
		/// </summary>
		public void Dispose()
		{
			if (!_isCompleted && _requestState.Request != null)
			{
				_requestState.Request.Abort();
			}
			if (_requestState.ByteStream != null)
			{
				_requestState.ByteStream.Close();
			}
		}
	}
}
