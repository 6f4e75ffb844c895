/*
 * Adds typed observation to publishing, so subscribers receive only messages of one type.
 */
using System;

namespace Library.Events
{
    public interface IEventAggregator : IEventPublisher
    {
        IObservable<T> Observe<T>();
    }
}
