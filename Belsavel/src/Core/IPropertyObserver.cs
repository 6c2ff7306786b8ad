/*
 * An observer for a single property, named by GetObservedProperty. OnNext receives both the value
 * and the property's value.
 */
using System;

namespace Belsavel.Core
{
    public interface IPropertyObserver<in T>
    {
        void OnCompleted();
        void OnError(Exception exception);
        void OnNext(T value, object propertyValue);
        string GetObservedProperty();
    }
}
