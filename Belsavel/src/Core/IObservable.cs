using System;

namespace Belsavel.Core
{
	/// <summary>
	/// A port of Microsoft's System.Observable
	/// This is a NON-THREAD SAFE IMPLEMENTATION! BE VERY CAREFUL IF YOU USE THIS.
	/// </summary>
	public interface IObservable<out T>
	{
		/// <summary>
		/// Disposing the returned handle ends the subscription; there is no locking, so subscribe
		/// and notify on one thread.
		/// </summary>
		IDisposable Subscribe(IObserver<T> observer);
	}
}
