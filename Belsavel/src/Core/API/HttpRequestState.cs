/*
 * Holds what one HTTP POST needs and produces: the configured HttpWebRequest, the body, timeouts
 * in milliseconds, a read buffer, and the accumulated response bytes with their outcome status.
 * HttpSynchronousRequest drives the exchange and writes results back here, calling
 * HandleWebException or HandleIOException on failure. HasError then reports any status other than
 * Success.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace Belsavel.Core.API {
	public class HttpRequestState
	{
		private static int BUFFER_SIZE = 8192;

		public HttpWebRequest Request { get; private set; }
		public byte[] RequestData { get; private set; }
		public int ConnectionTimeout { get; private set; }
		public int StreamTimeout { get; private set; }

		public byte[] ResponseBuffer { get; private set; }
		public bool IsCompleted { get; set; }
		public WebExceptionStatus ExceptionStatus { get; set; }
		public HttpStatusCode StatusCode { get; set; }
		public MemoryStream ByteStream { get; set; }

		public HttpRequestState(string url, string host, byte[] data, Dictionary<string, string> headers, int connectionTimeout, int streamTimeout)
		{
			Uri uri = null;
			try
			{
				uri = new Uri(url);
			}
			catch (UriFormatException)
			{
				// An unparsable url leaves every property at its default, so Request, RequestData
				// and ByteStream stay null.
				return;
			}

			// If url's host differs from host, the request targets host, keeping url's scheme,
			// port, path and query, and is routed through a proxy at url's host and port; matching
			// hosts mean a direct connection with no proxy.
			if (uri.Host.Equals(host))
			{
				Request = WebRequest.Create(url) as HttpWebRequest;
				Request.Proxy = null;
			}
			else
			{
				UriBuilder uriBuilder = new UriBuilder(uri.Scheme, host, uri.Port, uri.AbsolutePath);
				Request = WebRequest.Create(uriBuilder.Uri + uri.Query) as HttpWebRequest;
				Request.Proxy = new WebProxy(new UriBuilder(uri.Scheme, uri.Host, uri.Port).Uri);
			}

			Request.Method = "POST";

			// Only Accept and Content-Type are applied; any other header is logged and dropped.
			foreach (KeyValuePair<string, string> kvp in headers)
			{
				if (kvp.Key.Equals("Accept"))
				{
					Request.Accept = kvp.Value;
				}
				else if (kvp.Key.Equals("Content-Type"))
				{
					Request.ContentType = kvp.Value;
				}
				else
				{
					Debug.LogWarning("Unsupported header type: " + kvp.Key);
				}
			}

			// Callers pass seconds; for example, 10 becomes 10000 ms.
			ConnectionTimeout = connectionTimeout * 1000;
			StreamTimeout = streamTimeout * 1000;
			RequestData = data;

			ResponseBuffer = new byte[BUFFER_SIZE];

			ExceptionStatus = WebExceptionStatus.Success;
			StatusCode = HttpStatusCode.OK;
			ByteStream = new MemoryStream();
		}

		public bool HasError()
		{
			return ExceptionStatus != WebExceptionStatus.Success;
		}

		public void HandleWebException(WebException webException)
		{
			Debug.LogWarning("Web exception: " + webException.Message);
			ExceptionStatus = webException.Status;
			HttpWebResponse response = webException.Response as HttpWebResponse;
			if (response != null)
			{
				StatusCode = response.StatusCode;
			}

			IsCompleted = true;
		}

		public void HandleIOException(IOException ioException, bool isSend)
		{
			Debug.LogWarning("I/O exception: " + ioException.Message);
			if (isSend)
			{
				ExceptionStatus = WebExceptionStatus.SendFailure;
			}
			else
			{
				ExceptionStatus = WebExceptionStatus.ReceiveFailure;
			}

			IsCompleted = true;
		}
	}
}
