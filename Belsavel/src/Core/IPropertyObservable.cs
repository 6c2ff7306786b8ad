using System;

namespace Belsavel.Core
{
    /// <summary>
    /// An observable enabled to listen to PropertyChanged.
    /// </summary>
    public interface IPropertyObservable<out T>
    {
        /// <summary>
        /// Subscribers receive changes only for the property they name through GetObservedProperty.
        /// </summary>
        IDisposable Subscribe(IPropertyObserver<T> observer);
    }
}
