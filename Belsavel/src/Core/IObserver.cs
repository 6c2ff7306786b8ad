/*
 * Receives pushed values through OnNext, plus an error or completion signal.
 */
using System;

namespace Belsavel.Core
{
	public interface IObserver<in T>
	{
	    void OnCompleted();
	    void OnError(Exception exception);
	    void OnNext(T value);
	}
}
