/*
 * An HTTP request that can be stepped as an IEnumerator and disposed, and queried for its status
 * code, error text and response bytes.
 */
using System;
using System.IO;
using System.Collections;

namespace Belsavel.Core.API
{
	public interface IHttpRequest : IDisposable, IEnumerator
	{
		MemoryStream ByteStream();
		string ErrorMessage();
		int StatusCode();
		bool HasError();
		void Start();
	}
}
