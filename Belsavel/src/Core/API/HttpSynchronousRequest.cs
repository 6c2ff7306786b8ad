/*
 * Performs a whole HTTP POST inside Start, blocking the caller, while offering the IEnumerator
 * shape that StormAPI's coroutine loop expects. Once Start returns, MoveNext is false, so the loop
 * ends without yielding. Results are then read through ByteStream, StatusCode, ErrorMessage and
 * HasError, all backed by one HttpRequestState.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace Belsavel.Core.API {
	public class HttpSynchronousRequest : IDisposable, IEnumerator, IHttpRequest {

		private HttpRequestState _requestState;

		public HttpSynchronousRequest(string url, string host, byte[] data, Dictionary<string,string> headers, int connectionTimeout, int streamTimeout)
		{
			_requestState = new HttpRequestState(url, host, data, headers, connectionTimeout, streamTimeout);
		}

		// Starting the IEnumerator subroutine will execute it synchronously in the calling coroutine context
		public void Start()
		{
			try
			{
				// A timeout of 0 keeps HttpWebRequest's own default.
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

				// The response is read in chunks of the state's buffer size and appended to
				// ByteStream until Read returns 0.
				using (HttpWebResponse response = _requestState.Request.GetResponse() as HttpWebResponse)
				{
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
				// Passes true, so an I/O failure at any step is recorded as SendFailure.
				_requestState.HandleIOException(ioException, true);
			}
			finally
			{
				// Set even when another exception type escapes, so MoveNext turns false.
				_requestState.IsCompleted = true;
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
			// Returns the status name, such as "Timeout" or "Success".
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

		public bool MoveNext()
		{
			return !_requestState.IsCompleted;
		}

		public void Reset()
		{
		}

		/// <summary>
		/// Closes the response bytes, so ByteStream must be read before disposing.
		/// </summary>
		public void Dispose()
		{
			_requestState.ByteStream.Close();
		}
	}
}
